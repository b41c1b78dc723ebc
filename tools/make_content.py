#!/usr/bin/env python3
"""Writes a blank placeholder for every asset the game loads into src/Content, in the
.xnb form that MonoGame's ContentManager reads (DesktopGL, XNB version 5, uncompressed).

    python3 tools/make_content.py

Assets are found by scanning src/**/*.cs for Content.Load<T>("...") and AddAnimation(name,
"texture", cels, fps) calls; names the code builds at run time come from the tables below.
Re-run it whenever code that loads assets is added. Songs need oggenc (Debian: vorbis-tools).
"""

import glob
import math
import os
import re
import shutil
import struct
import subprocess
import zlib

SRC = os.path.normpath(os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src'))
OUT = os.path.join(SRC, 'Content')

# Content path of the manager that a folder's AddAnimation calls use, where the file itself does
# not create it: knight actions use each knight's Player.animationPath, power-ups Game1.cam.
FOLDER_MANAGER = {'ActionFramework': 'knights', 'PowerUps': 'Textures'}

# Tower tiles: TowerRenderer's managers load TowerObject's "<column>\<key>" for columns 1 to 7;
# the keys come from TowerObjectFactory's index ranges, the animated object has a 7 x 5 sheet.
COLUMN_PATH = 'Textures\\Tower\\Tiles\\Column'
COLUMNS = 7
ANIMATED_CELS = (7, 5)
TILE_MASK_PATH = 'Textures\\Tower\\Tiles\\Collision'

# Knight collision masks: one pixel per 5 x 5 block of the 340 x 290 frame (getAnimationColorData
# scales a mask to the frame). Rectangles are (left, top, right, bottom) in frame pixels.
FRAME, STEP = (340, 290), 5
BODY = (100, 45, 240, 245)          # AbstractKnightAction.boundingBox
SWORD = {'Left': (0, 45, 100, 245),  # StandardAttackLeft's box reaches x 0
         'Right': (240, 45, 300, 245)}  # StandardAttackRight's box reaches x 300

CLEAR, BLACK = (0, 0, 0, 0), (0, 0, 0, 255)
BLUE, RED = (0, 0, 255, 255), (255, 0, 0, 255)
# Plain textures: the first colour named in the asset's path, else grey; "blank" is transparent.
COLOURS = [('blank', CLEAR), ('blue', (60, 90, 220, 255)), ('green', (60, 170, 60, 255)),
           ('red', (200, 50, 50, 255)), ('yellow', (230, 210, 60, 255)),
           ('pink', (240, 130, 190, 255))]

READER = 'Microsoft.Xna.Framework.Content.'
XNA = ', Microsoft.Xna.Framework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=842cf8be1de50553'
CORLIB = ', mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'

LITERAL = r'(?:@"(?:[^"]|"")*"|"(?:[^"\\]|\\.)*")'
EXPR = LITERAL + r'(?:\s*\+\s*' + LITERAL + r')*'
SCAN = re.compile(r'Content\.Load<(?P<type>\w+)>\(\s*(?P<load>' + EXPR + r')\s*\)'
                  r'|\.AddAnimation\(\s*[^,]+,\s*(?P<sheet>' + EXPR + r')\s*,'
                  r'|NumberOfColumns\s*=\s*(?P<cols>\d+)|NumberOfRows\s*=\s*(?P<rows>\d+)')


def literal(expr):
    """The value of C# string literals joined by +."""
    parts = re.findall(LITERAL, expr)
    return ''.join(p[2:-1].replace('""', '"') if p[0] == '@' else re.sub(r'\\(.)', r'\1', p[1:-1])
                   for p in parts)


def source(path):
    with open(path, encoding='utf-8-sig') as f:
        text = f.read()
    return re.sub(r'^\s*//.*$', '', re.sub(r'/\*.*?\*/', '', text, flags=re.S), flags=re.M)


def join(path, name):
    return name if path == '' else path + '\\' + name


def scan():
    """Returns {asset: type}, {sheet: [(columns, rows), ...]} and the knights' collision paths."""
    assets, cels = {}, {}
    player = source(os.path.join(SRC, 'Player.cs'))
    knights = re.findall(r'animationPath = @"([^"]+)"', player)
    for path in sorted(glob.glob(os.path.join(SRC, '**', '*.cs'), recursive=True)):
        rel = os.path.relpath(path, SRC)
        if rel.split(os.sep)[0] in ('obj', 'bin', 'Content'):
            continue
        text = source(path)
        own = re.search(r'new (?:WRRLibrary\.)?CelAnimationManager\([^,]+,\s*(' + EXPR + r')\s*[,)]', text)
        manager = literal(own.group(1)) if own else FOLDER_MANAGER.get(rel.split(os.sep)[0])
        managers = knights if manager == 'knights' else [manager]
        cnt = (1, 1)
        for m in SCAN.finditer(text):
            if m.group('cols'):
                cnt = (int(m.group('cols')), cnt[1])
            elif m.group('rows'):
                cnt = (cnt[0], int(m.group('rows')))
            elif m.group('load'):
                assets[literal(m.group('load'))] = m.group('type')
            elif manager is None:
                print('no content path for AddAnimation in', rel)
            else:
                for p in managers:
                    cels.setdefault(join(p, literal(m.group('sheet'))), []).append(cnt)
    # Tower objects: TowerObject names them from TowerObjectFactory's index ranges.
    const = dict(re.findall(r'const int (\w+) = (\d+);',
                            source(os.path.join(SRC, 'Map', 'TowerObjects', 'TowerObjectFactory.cs'))))
    climbable, hair = int(const['climbableIndexStart']), int(const['hairIndexStart'])
    for i in range(int(const['maxObjects'])):
        key = ('NonClimbable(%d)' % (i + 1) if i < climbable else
               'Climbable(%d)' % (i - climbable + 1) if i < hair else 'HairOpening(%d)' % (i - hair + 1))
        for column in range(1, COLUMNS + 1):
            cnt = ANIMATED_CELS if i == int(const['animatedNonClimbableIndexStart']) else (1, 1)
            cels.setdefault(join(COLUMN_PATH, '%d\\%s' % (column, key)), []).append(cnt)
    for name in cels:
        assets[name] = 'Texture2D'
    # Pie and Beehive (a Pie) load the texture named after their ToString.
    for name in ('Pie', 'Beehive'):
        assets['Textures\\PowerUps\\' + name] = 'Texture2D'
    return assets, cels, re.findall(r'CollisionPath = @"([^"]+)"', player)


def seven_bit_int(n):
    out = b''
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80])
        n >>= 7
    return out + bytes([n])


def string(s):
    b = s.encode('utf-8')
    return seven_bit_int(len(b)) + b


def xnb(readers, body):
    """An XNB file whose primary asset (read by readers[0]) is body."""
    data = seven_bit_int(len(readers)) + b''.join(string(READER + r) + struct.pack('<i', 0) for r in readers)
    data += seven_bit_int(0) + seven_bit_int(1) + body
    return b'XNBd\x05\x00' + struct.pack('<I', len(data) + 10) + data


def texture(w, h, pixels):
    """Texture2DReader data: SurfaceFormat.Color, one mip level."""
    data = b''.join(bytes(p) for p in pixels)
    return struct.pack('<5i', 0, w, h, 1, len(data)) + data


def plain(name, w, h):
    shade = zlib.crc32(name.encode()) % 96  # a grey of its own, so screens tell apart
    colour = next((c for word, c in COLOURS if word in name.lower()), (80 + shade, 80 + shade, 80 + shade, 255))
    return xnb(['Texture2DReader'], texture(w, h, [colour] * (w * h)))


def inside(r, x, y):
    return r is not None and r[0] <= x < r[2] and r[1] <= y < r[3]


def mask(sword):
    """A knight mask: blue body, red sword band, transparent elsewhere."""
    pixels = [RED if inside(sword, x, y) else BLUE if inside(BODY, x, y) else CLEAR
              for y in range(0, FRAME[1], STEP) for x in range(0, FRAME[0], STEP)]
    return xnb(['Texture2DReader'], texture(FRAME[0] // STEP, FRAME[1] // STEP, pixels))


def sound():
    """SoundEffectReader data: 0.1 s of 16-bit mono 22050 Hz silence."""
    samples = 2205
    fmt = struct.pack('<HHIIHHH', 1, 1, 22050, 22050 * 2, 2, 16, 0)
    return xnb(['SoundEffectReader'], struct.pack('<i', len(fmt)) + fmt + struct.pack('<i', samples * 2) +
               bytes(samples * 2) + struct.pack('<3i', 0, samples, 100))


def song(name):
    """SongReader data: the .ogg beside the .xnb and its duration (an Int32Reader object)."""
    return xnb(['SongReader', 'Int32Reader'], string(name + '.ogg') + seven_bit_int(2) + struct.pack('<i', 1000))


def font():
    """SpriteFontReader data: printable ASCII, every glyph a 4 x 8 white block, default ' '."""
    chars = bytes(range(32, 127))
    n = struct.pack('<i', len(chars))
    rects = n + struct.pack('<4i', 0, 0, 4, 8) * len(chars)
    body = (seven_bit_int(2) + texture(4, 8, [(255, 255, 255, 255)] * 32) + seven_bit_int(3) + rects + seven_bit_int(3) + rects +
            seven_bit_int(5) + n + chars + struct.pack('<if', 8, 0) + seven_bit_int(7) + n + struct.pack('<3f', 0, 4, 0) * len(chars) +
            b'\x01 ')
    return xnb(['SpriteFontReader', 'Texture2DReader', 'ListReader`1[[Microsoft.Xna.Framework.Rectangle' + XNA + ']]',
                'RectangleReader', 'ListReader`1[[System.Char' + CORLIB + ']]', 'CharReader',
                'ListReader`1[[Microsoft.Xna.Framework.Vector3' + XNA + ']]', 'Vector3Reader'], body)


def silence_ogg():
    """One second of silence from oggenc, with a fixed stream serial so re-runs give equal files."""
    return subprocess.run(['oggenc', '-Q', '-r', '-B', '16', '-C', '1', '-R', '22050', '-s', '1', '-o', '-', '-'],
                          input=bytes(22050 * 2), stdout=subprocess.PIPE, check=True).stdout


def write(name, data, ext='.xnb'):
    path = os.path.join(OUT, *re.split(r'[\\/]', name)) + ext
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(data)


def main():
    assets, cels, collision_paths = scan()
    if os.path.isdir(OUT):
        shutil.rmtree(OUT)
    ogg = None
    for name, kind in sorted(assets.items()):
        if kind == 'Texture2D':
            counts = cels.get(name, [(1, 1)])
            w = h = 1
            for c, r in counts:  # a sheet loaded with two cel counts gets room for both
                w, h = w * c // math.gcd(w, c), h * r // math.gcd(h, r)
            write(name, plain(name, w, h))
        elif kind == 'SoundEffect':
            write(name, sound())
        elif kind == 'Song':
            ogg = ogg or silence_ogg()
            write(name, song(re.split(r'[\\/]', name)[-1]))
            write(name, ogg, '.ogg')
        elif kind == 'SpriteFont':
            write(name, font())
        else:
            print('unknown asset type', kind, name)

    # Collision masks are data: the colours are what the collision code tests.
    knight_masks = re.search(r'collisionTextures = \{([^}]*)\}', source(os.path.join(
        SRC, 'ActionFramework', 'KnightActions', 'AbstractKnightAction.cs'))).group(1)
    for path in collision_paths:
        for name in re.findall(r'"(\w+)"', knight_masks):
            side = 'Left' if name.endswith('Left') else 'Right' if name.endswith('Right') else None
            write(join(path, name), mask(SWORD.get(side)))
            assets[join(path, name)] = 'Texture2D'
    tile_masks = re.search(r'collisionTextures = \{([^}]*)\}', source(os.path.join(
        SRC, 'Map', 'TowerObjects', 'TowerObject.cs'))).group(1)
    for name in set(re.findall(r'"(\w+)"', tile_masks)):  # spikes hurt on red, the rest block
        write(join(TILE_MASK_PATH, name), xnb(['Texture2DReader'], texture(1, 1, [RED if 'Spike' in name else BLACK])))
        assets[join(TILE_MASK_PATH, name)] = 'Texture2D'

    kinds = sorted(set(assets.values()))
    print(', '.join('%d %s' % (list(assets.values()).count(k), k) for k in kinds), 'written to', OUT)


if __name__ == '__main__':
    main()
