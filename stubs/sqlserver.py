#!/usr/bin/env python3
"""Stand-in for SQL Server, for tests and local runs only: a TDS server on 127.0.0.1 that accepts any
login, keeps shout-outs in memory and answers the four stored procedures of DAL/Shoutout.sql from
what was saved. Transactions are acknowledged, not kept. Usage: python3 stubs/sqlserver.py PORT"""
import datetime, itertools, socketserver, struct, sys

INT, BIT, DATE = b'\x26\x04', b'\x68\x01', b'\x6f\x08'
TEXT = b'\xe7\x40\x1f\x09\x04\xd0\x00\x34'
# The columns of ShoutOutView; a row is kept as a list in this order.
COLUMNS = [('ShoutOutID', INT), ('BaseCommentID', INT), ('Description', TEXT), ('IsVisible', BIT),
	('PostedByName', TEXT), ('PostedDate', DATE), ('ShoutOutToUserAlias', TEXT), ('LocationID', INT)]
DONE = b'\xfd' + bytes(12)
rows, ids = {}, itertools.count(1)

def name(text):
	return bytes([len(text)]) + text.encode('utf-16-le')

def value(kind, v):
	if v is None:
		return b'\xff\xff' if kind == TEXT else b'\x00'
	if kind == TEXT:
		s = v.encode('utf-16-le')
		return struct.pack('<H', len(s)) + s
	if kind == DATE:
		d = v - datetime.datetime(1900, 1, 1)
		return b'\x08' + struct.pack('<iI', d.days, d.seconds * 300 + d.microseconds * 3 // 10000)
	return b'\x01' + bytes([v]) if kind == BIT else b'\x04' + struct.pack('<i', v)

def table(found):
	out = b'\x81' + struct.pack('<H', len(COLUMNS))
	out += b''.join(bytes(4) + b'\x01\x00' + kind + name(col) for col, kind in COLUMNS)
	return out + b''.join(b'\xd1' + b''.join(value(k, v) for (c, k), v in zip(COLUMNS, r)) for r in found)

def output(ordinal, param, v):
	return b'\xac' + struct.pack('<H', ordinal) + name(param) + b'\x01' + bytes(4) + b'\x01\x00' + INT + value(INT, v)

def call(proc, a):
	if proc == 'GetShoutOutById':
		return table([rows[a['@shoutoutid']]] if a['@shoutoutid'] in rows else [])
	if proc == 'GetShoutOuts':
		found = sorted((r for r in rows.values() if r[7] == a['@locationid']), key=lambda r: (r[5], r[0]), reverse=True)
		start = (a['@pageindex'] - 1) * a['@pagesize']
		return table(found[start:start + a['@pagesize']]) + output(3, '@ItemCount', len(found))
	if proc == 'SaveShoutOut':
		row = rows.get(a['@shoutoutid'])
		if a['@shoutoutid'] == 0:
			new = next(ids)
			row = rows[new] = [new, new, None, None, None, datetime.datetime.now(), None, a['@locationid']]
		if row:
			row[2:5] = a['@desciption'], a['@isvisible'], a['@postedbyname']
			row[6] = a['@shoutouttouseralias']
		return output(10, '@BaseCommentID', row and row[1])
	if proc == 'DeleteShoutOut':
		rows.pop(a['@shoutoutid'], None)
	return b''

def arguments(d):
	p = struct.unpack_from('<I', d)[0]
	n = struct.unpack_from('<H', d, p)[0]
	proc, p, a = d[p + 2:p + 2 + 2 * n].decode('utf-16-le'), p + 4 + 2 * n, {}
	while p < len(d):
		n = d[p]
		param, p = d[p + 1:p + 1 + 2 * n].decode('utf-16-le').lower(), p + 2 + 2 * n
		if d[p] == 0xa7:
			n, p = struct.unpack_from('<H', d, p + 8)[0], p + 10
			a[param] = None if n == 0xffff else d[p:p + n].decode('cp1252')
		else:
			n, p = d[p + 2], p + 3
			a[param] = int.from_bytes(d[p:p + n], 'little', signed=True) if n else None
		p += n % 0xffff
	return proc, a

class Connection(socketserver.StreamRequestHandler):
	def handle(self):
		while True:
			kind, d, status = None, b'', 0
			while not status & 1:
				head = self.rfile.read(8)
				if len(head) < 8:
					return
				kind, status, size = struct.unpack('>BBH', head[:4])
				d += self.rfile.read(size - 8)
			if kind == 0x12:
				reply = struct.pack('>BHHBHHB', 0, 11, 6, 1, 17, 1, 0xff) + bytes(6) + b'\x02'
			elif kind == 0x10:
				ack = b'\x01\x74\x00\x00\x04' + name('stub') + bytes(4)
				reply = b'\xe3\x08\x00\x07\x05' + TEXT[3:] + b'\x00\xad' + struct.pack('<H', len(ack)) + ack + DONE
			elif kind == 0x0e:
				request = d[struct.unpack_from('<I', d)[0]]
				change = b'\x08\x08\x01' + bytes(7) + b'\x00' if request == 5 else bytes([request + 2, 0, 8]) + d[10:18]
				reply = b'\xe3\x0b\x00' + change + DONE
			elif kind == 3:
				reply = call(*arguments(d)) + b'\xfe' + bytes(12)
			else:
				reply = DONE
			for i in range(0, len(reply), 4000):
				last = i + 4000 >= len(reply)
				self.wfile.write(struct.pack('>BBHHBB', 4, last, len(reply[i:i + 4000]) + 8, 0, 1, 0) + reply[i:i + 4000])

socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Connection).serve_forever()
