/*
 * Unit tests for the service's DigitalProtocol frame builder and its Parser. The protocol test
 * checks request frames byte by byte; the parser tests build settings, status and journal blocks
 * by hand, writing registers at their offsets, then check the text the parser returns and the
 * events it logs to the shared test database. Parser keeps state between calls, so the status and
 * journal tests reset it with onDisconnect first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ups_Service;
using Xunit;

namespace Tests
{
    public class DigitalProtocolTests
    {
        [Fact]
        public void RequestFramesCarryFunctionRegisterLengthAndCrc()
        {
            // CRC-16/MODBUS check value of "123456789"
            Assert.Equal(0x4B37, DigitalProtocol.Crc16(Encoding.ASCII.GetBytes("123456789"), 9));

            byte[] read = DigitalProtocol.CmdGetRegister(4096, 219);
            // After 26 and function 3 come the register 4096 as 0x10 0x00 and the count 219, both
            // high byte first.
            Assert.Equal(new byte[] { 26, 3, 0x10, 0x00, 0x00, 219 }, read.Take(6));
            ushort crc = DigitalProtocol.Crc16(read, 6);
            // The CRC over those six bytes is appended low byte first.
            Assert.Equal(new[] { (byte)crc, (byte)(crc >> 8) }, read.Skip(6));

            // Register 4218 is 0x107A; with count 2 the value 300 is written as two bytes, 0x01
            // 0x2C.
            Assert.Equal(new byte[] { 26, 16, 0x10, 0x7A, 0, 2, 0x01, 0x2C }, DigitalProtocol.CmdSetRegister(4218, 2, 300).Take(8));
            // With count 1 the value is the single byte 0x2C, the low byte of 300.
            Assert.Equal(new byte[] { 26, 16, 0x10, 0x18, 0, 1, 0x2C }, DigitalProtocol.CmdSetRegister(4120, 1, 300).Take(7));
            Assert.Equal(new byte[] { 26, 16, 0x10, 0x00, 0, 3, 0xAA, 0xBB, 0xCC }, DigitalProtocol.CmdSetRegisterByte(4096, new byte[] { 0xAA, 0xBB, 0xCC }).Take(9));
            byte[] control = DigitalProtocol.CmdControl(4350, Encoding.ASCII.GetBytes("QECT"));
            // Twelve bytes: the six-byte header ending in the count 4, the four command bytes and
            // two more.
            Assert.Equal(12, control.Length);
            Assert.Equal(new byte[] { 26, 6, 0x10, 0xFE, 0, 4 }, control.Take(6));
        }
    }

    public class ParserTests
    {
        public ParserTests()
        {
            Shared.Init();
        }

        static List<string> events()
        {
            return garmeLin.sqliteHelper.getMessages().Select(m => m.msg).ToList();
        }

        static void put(byte[] block, int register, int value)
        {
            // Offsets are relative to the block's first register; one-byte registers take the low
            // byte, others two bytes high first, so 600 becomes 0x02, 0x58.
            int offset = register - Parser.SettingsStart;
            if (Parser.OneByteRegisters.Contains(register))
                block[offset] = (byte)value;
            else
            {
                block[offset] = (byte)(value >> 8);
                block[offset + 1] = (byte)value;
            }
        }

        [Fact]
        public void SettingsBlockGivesModelNominalValuesRs485AndTime()
        {
            byte[] block = new byte[219];
            Encoding.ASCII.GetBytes("UPStel 1000-48RS").CopyTo(block, 0);
            Encoding.ASCII.GetBytes("000123").CopyTo(block, 16);
            // 102 in register 4118 becomes the version 1.02.
            put(block, 4118, 102);
            for (int i = 0; i < Parser.NominalRegisters.Length; i++)
                put(block, Parser.NominalRegisters[i], 200 + i);
            put(block, 4145, 7);
            put(block, 4138, 2);
            put(block, 4162, 600);

            Assert.Equal("UPStel 1000-48RS;000123;1.02", Parser.ParseModel(block));
            Assert.Equal(string.Join(";", Enumerable.Range(200, 19)), Parser.ParserNominalVals(block));
            // 4145 fills the first RS485 field and 4138 the fourth.
            Assert.Equal("7;0;0;2", Parser.formRS485(block));
            Assert.Equal("0;600;0", Parser.formTime(block));
            Assert.Null(Parser.ParserNominalVals(new byte[100]));
        }

        [Fact]
        public void StatusRaisesAndClearsWarningsFaultsAndMode()
        {
            // Clears warnings, faults and the mode left by other tests, so only this test's
            // changes produce events.
            Parser.onDisconnect();
            byte[] status = new byte[Parser.StatusLength];
            status[0] = (byte)'B';
            status[18] = 1 << 7;            // warning 7
            status[29] = 1 << 6;            // fault bit 6
            status[5] = 0xF4; status[4] = 0x01;  // 50.0 Hz
            int before = events().Count;

            Assert.Equal("50.0;0.0;0;0;0.0", Parser.parseStatusRegister(status));
            Parser.sendNewMode();
            Assert.Equal('I', Parser.getCurrentModeChar());
            // The warning and fault events come from parsing, the mode event only from
            // sendNewMode, in that order.
            Assert.Equal(new[] { Messages.getWarning(7), "ALARM:Короткое замыкание", "WARNING:Автономный режим" }, events().Skip(before));

            status[0] = (byte)'L';
            status[18] = 0;
            status[29] = 0;
            Parser.parseStatusRegister(status);
            Parser.sendNewMode();
            Assert.Equal('Y', Parser.getCurrentModeChar());
            // Clearing the bits logs the matching OFF events, and the new mode follows.
            Assert.Equal(new[] { "WARNING OFF:Низкое напряжение батареи", "ALARM OFF:Короткое замыкание", "MODE:Дежурный режим" }, events().Skip(before + 3));
        }

        [Fact]
        public void JournalRaisesOnlyRecordsAddedAfterTheFirstRead()
        {
            Parser.onDisconnect();
            byte[] one = { 1, 26, 12, 14, 10, 5, 9, 0x14 };
            byte[] two = one.Concat(new byte[] { 26, 12, 14, 10, 6, 0, 0x1a }).ToArray();
            two[0] = 2;
            int before = events().Count;

            Parser.parseJournal(new CmdAnswer { bAnswer = one });
            // The first read only records the journal; none of its entries becomes an event.
            Assert.Equal(before, events().Count);
            Parser.parseJournal(new CmdAnswer { bAnswer = two });
            Assert.Equal(new[] { "ALARM:Появление возвратной мощности на выходе инвертора" }, events().Skip(before));
            // A record is year, month, day, hour, minute, second and a code shown in hex:
            // 26,12,14,10,5,9,0x14 becomes 14.12.2026 10.05.09 14.
            Assert.Equal("14.12.2026 10.05.09 14;14.12.2026 10.06.00 1a", Parser.exportJournal());
        }

        [Fact]
        public void HexRoundTripsAndRefusesOddLength()
        {
            Assert.Equal("1A03FF", Parser.HexToString(Parser.StringToHex("1a03ff")));
            // An odd number of hex digits throws FormatException.
            Assert.Throws<System.FormatException>(() => Parser.StringToHex("abc"));
        }
    }
}
