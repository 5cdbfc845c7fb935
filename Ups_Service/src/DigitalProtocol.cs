using System;

namespace Ups_Service
{
    /// <summary>
    /// Request frames of the binary register protocol: start byte 26, function, big-endian register
    /// and length, the data, then a CRC-16 (poly 0xA001, low byte first). Function 3 reads
    /// registers, 6 is a control write and 16 writes registers. MainThread.parseBinaryData reads
    /// the answers.
    /// </summary>
    static class DigitalProtocol
    {
        public const byte StartByte = 26;
        public const byte FuncRead = 3;
        public const byte FuncControl = 6;
        public const byte FuncWrite = 16;

        public static byte[] CmdGetRegister(int start, int count)
        {
            return Frame(FuncRead, start, count, new byte[0]);
        }

        public static byte[] CmdControl(int register, byte[] bytes)
        {
            return Frame(FuncControl, register, bytes.Length, bytes);
        }

        // value is written big-endian in bytesCount bytes
        public static byte[] CmdSetRegister(int register, int bytesCount, UInt32 value)
        {
            byte[] bytes = new byte[bytesCount];
            for (int i = bytesCount - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }
            return Frame(FuncWrite, register, bytesCount, bytes);
        }

        public static byte[] CmdSetRegisterByte(int register, byte[] bytes)
        {
            return Frame(FuncWrite, register, bytes.Length, bytes);
        }

        public static byte[] Frame(byte function, int register, int length, byte[] data)
        {
            byte[] frame = new byte[8 + data.Length];
            frame[0] = StartByte;
            frame[1] = function;
            frame[2] = (byte)(register >> 8);
            frame[3] = (byte)register;
            frame[4] = (byte)(length >> 8);
            frame[5] = (byte)length;
            Array.Copy(data, 0, frame, 6, data.Length);
            AppendCrc(frame);
            return frame;
        }

        // writes the CRC of all bytes but the last two into the last two
        public static void AppendCrc(byte[] frame)
        {
            ushort crc = Crc16(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
        }

        public static ushort Crc16(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }
    }
}
