#!/usr/bin/env python3
"""Writes the placeholder art of the default theme (plain shapes, a few bytes each) into
Themes/A8117C4F-1A97-4598-86E6-40D54932D37A/img. Run it from this folder; the PNGs are committed."""
import os, struct, zlib

OUT = os.path.join(os.path.dirname(os.path.abspath(__file__)),
                   "Themes", "A8117C4F-1A97-4598-86E6-40D54932D37A", "img")
CLEAR = (0, 0, 0, 0)


def png(name, w, h, pixels):
    raw = b"".join(b"\0" + b"".join(struct.pack("4B", *pixels[y * w + x]) for x in range(w)) for y in range(h))
    def chunk(t, d):
        return struct.pack(">I", len(d)) + t + d + struct.pack(">I", zlib.crc32(t + d) & 0xffffffff)
    data = b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", w, h, 8, 6, 0, 0, 0)) \
        + chunk(b"IDAT", zlib.compress(raw, 9)) + chunk(b"IEND", b"")
    with open(os.path.join(OUT, name), "wb") as f:
        f.write(data)


def canvas(w, h, fill=CLEAR):
    return [fill] * (w * h)


def put(p, w, x, y, c):
    if 0 <= x < w and 0 <= y < len(p) // w:
        p[y * w + x] = c


def column(name, h, top, bottom):
    """1 pixel wide vertical gradient."""
    p = [tuple(int(top[i] + (bottom[i] - top[i]) * y / max(1, h - 1)) for i in range(4)) for y in range(h)]
    png(name, 1, h, p)


def glyph(name, w, h, c, f):
    p = canvas(w, h)
    for y in range(h):
        for x in range(w):
            if f(x, y):
                put(p, w, x, y, c)
    png(name, w, h, p)


DARK = (70, 70, 70, 255)
BLUE = (58, 110, 165, 255)
RED = (200, 50, 50, 255)
GREEN = (60, 150, 60, 255)

os.makedirs(OUT, exist_ok=True)
png("blank.png", 1, 1, [CLEAR])
column("bar.png", 26, (236, 241, 248, 255), (214, 223, 235, 255))
column("tab.png", 24, (225, 229, 235, 255), (205, 211, 220, 255))
column("tab-h.png", 24, (238, 242, 248, 255), (220, 228, 240, 255))
column("tab-s.png", 24, (255, 255, 255, 255), (246, 248, 252, 255))
png("tab-edge.png", 1, 24, [(150, 160, 175, 255)] * 24)
glyph("x.png", 12, 12, DARK, lambda x, y: 2 <= x <= 9 and (x == y or x == 11 - y or x == y + 1 or x + 1 == 11 - y))
glyph("x-h.png", 12, 12, RED, lambda x, y: 2 <= x <= 9 and (x == y or x == 11 - y or x == y + 1 or x + 1 == 11 - y))
glyph("arrow-l.png", 12, 16, DARK, lambda x, y: 3 <= x <= 8 and abs(y - 8) <= x - 3)
glyph("arrow-r.png", 12, 16, DARK, lambda x, y: 3 <= x <= 8 and abs(y - 8) <= 8 - x)
glyph("arrow-d.png", 12, 16, DARK, lambda x, y: 6 <= y <= 10 and abs(x - 6) <= 10 - y)
glyph("plus.png", 20, 24, DARK, lambda x, y: (9 <= x <= 10 and 6 <= y <= 17) or (4 <= x <= 15 and 11 <= y <= 12))
glyph("min.png", 16, 16, DARK, lambda x, y: 4 <= x <= 11 and 11 <= y <= 12)
glyph("max.png", 16, 16, DARK, lambda x, y: 3 <= x <= 12 and 3 <= y <= 12 and (x in (3, 12) or y in (3, 4, 12)))
glyph("restore.png", 16, 16, DARK, lambda x, y: (3 <= x <= 10 and 6 <= y <= 13 and (x in (3, 10) or y in (6, 13)))
      or (6 <= x <= 13 and 3 <= y <= 10 and (x == 13 or y == 3) ))
glyph("page.png", 16, 16, BLUE, lambda x, y: 3 <= x <= 12 and 1 <= y <= 14 and (x in (3, 12) or y in (1, 14) or (y in (5, 8, 11) and 5 <= x <= 10)))
glyph("refresh.png", 16, 16, GREEN, lambda x, y: 20 <= (x - 7.5) ** 2 + (y - 7.5) ** 2 <= 36 and not (x > 8 and y < 7))
glyph("info.png", 32, 32, BLUE, lambda x, y: (x - 15.5) ** 2 + (y - 15.5) ** 2 <= 196
      and not (14 <= x <= 17 and (7 <= y <= 10 or 13 <= y <= 24)))
glyph("win.png", 16, 16, BLUE, lambda x, y: 2 <= x <= 13 and 3 <= y <= 12 and (x in (2, 13) or y in (3, 4, 5, 12)))


def button(name, top, bottom, edge=(122, 136, 153, 255)):
    w, h = 12, 24
    p = canvas(w, h)
    for y in range(h):
        for x in range(w):
            corner = (x in (0, w - 1)) and (y in (0, h - 1))
            if corner:
                continue
            if x in (0, w - 1) or y in (0, h - 1):
                put(p, w, x, y, edge)
            else:
                put(p, w, x, y, tuple(int(top[i] + (bottom[i] - top[i]) * y / (h - 1)) for i in range(4)))
    png(name, w, h, p)


button("btn.png", (252, 252, 253, 255), (226, 231, 238, 255))
button("btn-h.png", (240, 246, 253, 255), (206, 222, 242, 255), BLUE)
button("btn-p.png", (206, 222, 242, 255), (232, 240, 250, 255), BLUE)

# The bars' buttons (012, 014, 017): main toolbar tools and the status bar's own buttons.
GRAY = (150, 155, 165, 255)


def person(x, y):
    return (x - 7.5) ** 2 + (y - 4.5) ** 2 <= 9 or (y >= 9 and (x - 7.5) ** 2 + (y - 15) ** 2 <= 36)


def gear(x, y):
    r = (x - 7.5) ** 2 + (y - 7.5) ** 2
    return (9 <= r <= 30) or (r <= 49 and (abs(x - 7.5) < 1.5 or abs(y - 7.5) < 1.5))


def plug(x, y):
    return (5 <= x <= 10 and 6 <= y <= 11) or (x in (6, 9) and 2 <= y <= 5) or (7 <= x <= 8 and 12 <= y <= 14)


def shield(x, y):
    return 3 <= x <= 12 and 2 <= y <= 13 and abs(x - 7.5) <= 5 - max(0, y - 8) * 0.8


def newtab(x, y):
    return (2 <= x <= 13 and 4 <= y <= 13 and (x in (2, 13) or y in (4, 13))) or (x in (7, 8) and 6 <= y <= 11) or (y in (8, 9) and 5 <= x <= 10)


def house(x, y):
    return (abs(x - 7.5) <= y - 1 and y <= 7) or (4 <= x <= 11 and 8 <= y <= 13)


def helpdot(x, y):
    r = (x - 7.5) ** 2 + (y - 7.5) ** 2
    return 30 <= r <= 49 or (7 <= x <= 8 and (4 <= y <= 8 or 10 <= y <= 11))


glyph("user.png", 16, 16, BLUE, person)
glyph("user-off.png", 16, 16, GRAY, person)
glyph("option.png", 16, 16, DARK, gear)
glyph("dial.png", 16, 16, GREEN, plug)
glyph("block.png", 16, 16, GREEN, shield)
glyph("block-off.png", 16, 16, GRAY, shield)
glyph("newtab.png", 16, 16, BLUE, newtab)
glyph("newtab-off.png", 16, 16, GRAY, newtab)
glyph("house.png", 16, 16, BLUE, house)
glyph("help.png", 16, 16, BLUE, helpdot)
