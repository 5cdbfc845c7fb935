#!/usr/bin/env python3
"""UPS stand-in: a plain device on a pseudo-terminal for the service to poll.

It answers the text commands Q1, F, C and S<n>R<m> and the binary register frames (start byte 26,
function 3 read, 6 control, 16 write, big-endian register and length, CRC-16 low byte first) from its
own state, laid out as Ups_Service.Parser reads it: settings at 4096, status at 4198, output on/off
at 4214, journal clear at 4349, journal at 4350, reset at 4351.

The port is linked at --link (default /run/ups-standin/ttyUSB0). Lines typed on standard input
change the state while it runs: "mains off", "mains on", "battery <volts>", "beeper off",
"beeper on", "quit", and "cut <request>": the next answer to that request (a text command such as
F, or the register of a binary one such as 4350) goes out only in its first half, as a reply cut
short on the line would.
"""
import argparse, os, select, struct, sys, time, tty

START = 4096
SIZE = 4353 - START
MODEL, SERIAL, VERSION = 4096, 4112, 4118
PRIORITY, DC_LOW_ALARM, DC_LOW_PROTECTION = 4120, 4139, 4136
STATUS, POWER, JOURNAL_CLEAR, JOURNAL, RESET = 4198, 4214, 4349, 4350, 4351
ONE_BYTE = {4120, 4121, 4138, 4145, 4146, 4147, 4161, 4168, 4169, 4170, 4171, 4172, 4173, 4174}
FACTORY = {4122: 160, 4124: 170, 4126: 260, 4128: 270, 4130: 460, 4132: 470, 4134: 560, 4136: 420,
           4139: 450, 4141: 580, 4120: 0, 4121: 0, 4138: 0, 4145: 1, 4146: 0, 4147: 3, 4161: 5, 4162: 0,
           4164: 0, 4168: 1, 4169: 2, 4170: 0, 4171: 3, 4172: 4, 4173: 0, 4174: 0, VERSION: 102}
LOW_BATTERY_WARNING, FAULT_MAINS, FAULT_LOW_BATTERY = 7, 0, 3


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return bytes([crc & 0xFF, crc >> 8])


class Ups:
    def __init__(self):
        self.image = bytearray(SIZE)
        self.mains = True
        self.beeper = True
        self.battery = 54.0
        self.output_on = True
        self.journal = []
        self.shutdown_at = None
        self.factory_settings()

    def factory_settings(self):
        self.image[0:16] = b'UPStel 1000-48RS'
        self.image[SERIAL - START:SERIAL - START + 6] = b'000123'
        for reg, value in FACTORY.items():
            self.put(reg, value)

    def put(self, reg, value):
        if reg in ONE_BYTE:
            self.image[reg - START] = value & 0xFF
        else:
            self.image[reg - START:reg - START + 2] = struct.pack('>H', value & 0xFFFF)

    def get(self, reg):
        if reg in ONE_BYTE:
            return self.image[reg - START]
        return struct.unpack('>H', self.image[reg - START:reg - START + 2])[0]

    def record(self, code):
        t = time.localtime()
        self.journal.append(bytes([t.tm_year - 2000, t.tm_mon, t.tm_mday, t.tm_hour, t.tm_min, t.tm_sec, code]))

    def tick(self):
        if self.shutdown_at is not None and time.time() >= self.shutdown_at:
            self.shutdown_at = None
            self.output_on = False

    def mode(self):
        if not self.output_on:
            return 'D'
        return 'L' if self.mains else 'B'

    def set_battery(self, volts):
        if volts * 10 < self.get(DC_LOW_PROTECTION) <= self.battery * 10:
            self.record(0x28)
        self.battery = volts

    def refresh_status(self):
        """Writes the status block from the state into the image."""
        s = bytearray(38)
        s[0] = ord(self.mode())
        on = self.output_on
        struct.pack_into('>HHHHH', s, 4, 500 if on else 0, 23 if on else 0, 500 if on else 0, 400 if on else 0, 350)
        s[16] = 1 if on else 0
        if self.battery * 10 < self.get(DC_LOW_ALARM):
            s[18 + LOW_BATTERY_WARNING // 8] |= 1 << (LOW_BATTERY_WARNING % 8)
        faults = (0 if self.mains else 1 << FAULT_MAINS) | (1 << FAULT_LOW_BATTERY if self.battery * 10 < self.get(DC_LOW_PROTECTION) else 0)
        struct.pack_into('>H', s, 28, faults)
        self.image[STATUS - START:STATUS - START + 38] = s

    def text(self, cmd):
        if cmd == 'Q1':
            low = self.battery * 10 < self.get(DC_LOW_ALARM)
            flags = '%d%d0%d00%d%d' % (not self.mains, low, self.mode() == 'F', self.shutdown_at is not None, self.beeper)
            volts = 220.0 if self.mains else 0.0
            return '(%05.1f %05.1f %05.1f %03d %04.1f %04.1f %04.1f %s' % (
                volts, volts, 220.0 if self.output_on else 0.0, 25 if self.output_on else 0,
                50.0 if self.mains else 0.0, self.battery, 30.0, flags)
        if cmd == 'F':
            return '#220.0 005 048.0 50.0'
        if cmd == 'C':
            self.shutdown_at = None
            return 'ACK'
        if cmd.startswith('S') and 'R' in cmd:
            minutes = cmd[1:cmd.index('R')]
            try:
                self.shutdown_at = time.time() + 60 * float(minutes)
            except ValueError:
                return 'NAK'
            return 'ACK'
        return 'NAK'

    def write(self, reg, data):
        if reg == POWER:
            self.output_on = data[-1] != 0
        elif reg == JOURNAL_CLEAR:
            self.journal = []
        elif reg == RESET:
            self.factory_settings()
            self.output_on = True
            self.shutdown_at = None
        elif START <= reg and reg + len(data) <= START + SIZE:
            self.image[reg - START:reg - START + len(data)] = data

    def binary(self, frame):
        function, reg, length = frame[1], struct.unpack('>H', frame[2:4])[0], struct.unpack('>H', frame[4:6])[0]
        if function == 3:
            self.refresh_status()
            data = bytes(self.image[reg - START:reg - START + length])
            answer = bytes([26, 3]) + struct.pack('>H', len(data)) + data
        else:
            data = bytes(frame[6:6 + length])
            if function == 6 and reg == JOURNAL:
                data = bytes([len(self.journal)]) + b''.join(self.journal)
            else:
                self.write(reg, data)
            answer = bytes([26, function]) + struct.pack('>HH', reg, len(data)) + data
        return answer + crc16(answer)


def frames(buffer):
    """Splits complete requests off the buffer: (kind, request) pairs and the rest."""
    out = []
    while buffer:
        if buffer[0] == 26:
            if len(buffer) < 6:
                break
            size = 8 if buffer[1] == 3 else 8 + struct.unpack('>H', buffer[4:6])[0]
            if len(buffer) < size:
                break
            if crc16(buffer[:size - 2]) == bytes(buffer[size - 2:size]):
                out.append(('bin', bytes(buffer[:size])))
            buffer = buffer[size:]
        else:
            end = buffer.find(b'\r')
            if end < 0:
                break
            out.append(('text', buffer[:end].decode('ascii', 'replace').strip()))
            buffer = buffer[end + 1:]
    return out, buffer


def main():
    parser = argparse.ArgumentParser(description='UPS stand-in on a pseudo-terminal')
    parser.add_argument('--link', default='/run/ups-standin/ttyUSB0')
    args = parser.parse_args()
    master, slave = os.openpty()
    tty.setraw(slave)
    os.makedirs(os.path.dirname(args.link), exist_ok=True)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    print('UPS stand-in on', os.ttyname(slave), 'linked at', args.link, flush=True)
    ups, buffer, inputs, cut = Ups(), b'', [master, sys.stdin], None
    try:
        while True:
            ready, _, _ = select.select(inputs, [], [], 0.2)
            ups.tick()
            if sys.stdin in ready:
                line = sys.stdin.readline()
                words = line.split()
                if not line:
                    inputs.remove(sys.stdin)
                    continue
                if words == ['quit']:
                    break
                if words == ['mains', 'off']:
                    ups.mains = False
                elif words == ['mains', 'on']:
                    ups.mains = True
                elif words == ['beeper', 'off']:
                    ups.beeper = False
                elif words == ['beeper', 'on']:
                    ups.beeper = True
                elif len(words) == 2 and words[0] == 'battery':
                    ups.set_battery(float(words[1]))
                elif len(words) == 2 and words[0] == 'cut':
                    cut = words[1]
                print('mains', 'on' if ups.mains else 'off', 'battery', ups.battery, 'beeper', 'on' if ups.beeper else 'off', 'output', 'on' if ups.output_on else 'off', flush=True)
            if master in ready:
                buffer += os.read(master, 4096)
                requests, buffer = frames(buffer)
                for kind, request in requests:
                    if kind == 'bin':
                        name, answer = str(struct.unpack('>H', request[2:4])[0]), ups.binary(request)
                    elif request:
                        print('text command', request, flush=True)
                        name, answer = request, (ups.text(request) + '\r').encode('ascii')
                    else:
                        continue
                    if name == cut:
                        answer, cut = answer[:len(answer) // 2], None
                    os.write(master, answer)
    finally:
        os.remove(args.link)


if __name__ == '__main__':
    main()
