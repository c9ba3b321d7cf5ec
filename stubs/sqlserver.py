#!/usr/bin/env python3
# Stands in for SQL Server: speaks enough TDS 7.4 on 127.0.0.1:1433 for System.Data.SqlClient
# and runs each statement on the SQLite database file named on the command line. A new file
# gets the table of src/userinfo.sql; the stand-in makes no rows of its own.
# Usage: python3 stubs/sqlserver.py DATABASE_FILE
import os, socketserver, sqlite3, struct, sys

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
DATABASE = sys.argv[1]


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def done(status, count=0):
    return struct.pack('<BHHQ', 0xFD, status, 0, count)


def token(kind, body):
    return struct.pack('<BH', kind, len(body)) + body


def error(message):
    body = struct.pack('<IBBH', 50000, 1, 16, len(message)) + message.encode('utf-16-le')
    return token(0xAA, body + b_varchar('sqlserver.py') + b_varchar('') + struct.pack('<I', 1)) + done(0x02)


def result(cursor):
    if cursor.description is None:
        return done(0x10, max(cursor.rowcount, 0))
    out = struct.pack('<BH', 0x81, len(cursor.description))
    for column in cursor.description:
        out += struct.pack('<IHBH', 0, 1, 0xE7, 8000) + COLLATION + b_varchar(column[0])
    rows = cursor.fetchall()
    for row in rows:
        out += b'\xD1'
        for value in row:
            data = None if value is None else str(value).encode('utf-16-le')
            out += b'\xFF\xFF' if data is None else struct.pack('<H', len(data)) + data
    return out + done(0x10, len(rows))


def read_parameters(data, pos):
    """Reads the NVARCHAR parameters of an RPC call from pos on, as (name, value) pairs."""
    while pos < len(data):
        length = data[pos]
        name = data[pos + 1:pos + 1 + 2 * length].decode('utf-16-le')
        pos += 1 + 2 * length + 1
        kind, maximum = struct.unpack_from('<BH', data, pos)
        if kind != 0xE7:
            raise ValueError('parameter %s: type 0x%02X is not NVARCHAR' % (name, kind))
        pos += 3 + 5
        if maximum == 0xFFFF:
            total, = struct.unpack_from('<Q', data, pos)
            pos += 8
            value = None
            if total != 0xFFFFFFFFFFFFFFFF:
                value, size = b'', None
                while size != 0:
                    size, = struct.unpack_from('<I', data, pos)
                    value += data[pos + 4:pos + 4 + size]
                    pos += 4 + size
        else:
            size, = struct.unpack_from('<H', data, pos)
            value = None if size == 0xFFFF else data[pos + 2:pos + 2 + size]
            pos += 2 + (0 if size == 0xFFFF else size)
        yield name, None if value is None else value.decode('utf-16-le')


class Session(socketserver.BaseRequestHandler):
    def receive(self):
        kind, payload = None, b''
        while True:
            header = self.read(8)
            if not header:
                return None, None
            kind, status, length = struct.unpack('>BBH', header[:4])
            payload += self.read(length - 8)
            if status & 0x01:
                return kind, payload

    def read(self, size):
        data = b''
        while len(data) < size:
            chunk = self.request.recv(size - len(data))
            if not chunk:
                return b''
            data += chunk
        return data

    def send(self, payload):
        for start in range(0, max(len(payload), 1), 4088):
            part = payload[start:start + 4088]
            last = 0x01 if start + 4088 >= len(payload) else 0x00
            self.request.sendall(struct.pack('>BBHHBB', 0x04, last, len(part) + 8, 0, 1, 0) + part)

    def handle(self):
        database = sqlite3.connect(DATABASE, isolation_level=None, timeout=30)
        while True:
            kind, data = self.receive()
            if kind is None:
                break
            if kind == 0x12:
                self.send(bytes([0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF]) + bytes([10, 0, 0, 0, 0, 0]) + b'\x02')
            elif kind == 0x10:
                self.send(token(0xE3, b'\x01' + b_varchar('renkou') + b_varchar('master'))
                          + token(0xE3, b'\x07\x05' + COLLATION + b'\x00')
                          + token(0xE3, b'\x04' + b_varchar('4096') + b_varchar('4096'))
                          + token(0xAD, b'\x01\x74\x00\x00\x04' + b_varchar('sqlserver.py') + b'\x0A\x00\x00\x00')
                          + done(0))
            elif kind in (0x01, 0x03):
                self.send(self.execute(database, kind, data))
        database.close()

    def execute(self, database, kind, data):
        data = data[struct.unpack_from('<I', data)[0]:]
        try:
            if kind == 0x01:
                return result(database.execute(data.decode('utf-16-le')))
            parameters = list(read_parameters(data, 6))
            values = dict((name.lstrip('@'), value) for name, value in parameters[2:])
            return result(database.execute(parameters[0][1], values))
        except (sqlite3.Error, ValueError) as e:
            return error(str(e))


if __name__ == '__main__':
    if not os.path.exists(DATABASE):
        with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src', 'userinfo.sql')) as schema:
            sqlite3.connect(DATABASE).executescript(schema.read())
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Session).serve_forever()
