#!/usr/bin/env python3
"""Writes rtcm-trans.bin beside it, the file of the stand-in caster's mountpoint STUB_TRANS: the 1005 of
rtcm3.bin, then one RTCM transformation set of system 1: 1021 ETRS89 -> DHDN (Helmert, Bessel 1841
target), 1025 Transverse Mercator of DHDN / 3-degree Gauss-Kruger zone 3 and a 1023 residual grid
around the stand-in receiver's log position. Run: python3 stubs/data/rtcm-trans.py"""
import os

HERE = os.path.dirname(os.path.abspath(__file__))


def crc24q(data):
    crc = 0
    for byte in data:
        crc ^= byte << 16
        for _ in range(8):
            crc <<= 1
            if crc & 0x1000000:
                crc ^= 0x1864CFB
    return crc & 0xFFFFFF


def frame(*fields):
    """An RTCM 3 frame of (bits, value) fields, packed MSB first; negative values in two's complement."""
    bits = "".join(format(value & ((1 << n) - 1), "0%db" % n) for n, value in fields)
    bits += "0" * (-len(bits) % 8)
    payload = int(bits, 2).to_bytes(len(bits) // 8, "big")
    head = bytes([0xD3, len(payload) >> 8, len(payload) & 0xFF]) + payload
    return head + crc24q(head).to_bytes(3, "big")


def text(name):
    return [(5, len(name))] + [(8, ord(c)) for c in name]


helmert = frame((12, 1021), *text("ETRS89"), *text("DHDN"), (8, 1), (10, 0), (5, 7), (4, 1), (2, 0),
                (19, 51 * 1800), (20, 10 * 1800), (14, 3 * 1800), (14, 5 * 1800),
                (23, -582000), (23, -105000), (23, -414000),
                (32, 52000), (32, 17500), (32, -154000), (25, -830000),
                (24, 8137000), (25, 6752314), (24, 7397155), (25, 6078963), (3, 2), (3, 0))
projection = frame((12, 1025), (8, 1), (6, 1), (34, 0), (35, 818181818), (30, 700000000), (36, 3500000000), (35, 0))
residuals = [(0, -20, -2), (2, -19, -4), (5, -18, -7), (7, -19, -9), (2, -15, 2), (4, -13, 0), (6, -13, -3), (8, -13, -5),
             (4, -8, 3), (6, -7, 1), (8, -6, -1), (10, -7, -4), (6, -1, 5), (8, 0, 2), (10, 1, 0), (11, -1, -2)]
grid = frame((12, 1023), (8, 1), (1, 1), (1, 1), (21, 339600), (22, 60000), (12, 1200), (12, 1200), (8, 8), (8, 9), (15, 80),
             *[(9, r) for point in residuals for r in point], (2, 0), (2, 0), (3, 5), (3, 5), (16, 59528))

with open(os.path.join(HERE, "rtcm3.bin"), "rb") as f:
    station = f.read(25)
with open(os.path.join(HERE, "rtcm-trans.bin"), "wb") as f:
    f.write(station + helmert + projection + grid)
