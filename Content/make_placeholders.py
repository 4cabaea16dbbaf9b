#!/usr/bin/env python3
"""Writes the blank placeholder content as MonoGame .xnb files: one plain colour a texture,
sized to hold every rectangle the game draws from it, a short silence a sound, and the
stand-in video's size and length (read by VideoStandInReader in stubs/Video.cs).
Run from this folder: python3 make_placeholders.py"""
import os, struct

def xnb(path, reader, payload):
    def string(s):
        b, n, out = s.encode(), len(s.encode()), b''
        while n >= 0x80:
            out += bytes([(n & 0x7F) | 0x80]); n >>= 7
        return out + bytes([n]) + b
    body = b'\x01' + string(reader) + struct.pack('<i', 0) + b'\x00' + b'\x01' + payload
    os.makedirs(os.path.dirname(path) or '.', exist_ok=True)
    with open(path, 'wb') as f:
        f.write(b'XNBd' + bytes([5, 0]) + struct.pack('<I', 10 + len(body)) + body)

TEXTURES = {  # name: (width, height, (r, g, b, a))
    'Slime_Right': (128, 128, (70, 200, 90, 255)), 'Slime_Right2': (128, 128, (70, 200, 90, 255)),
    'Slime_Right3': (128, 128, (250, 170, 60, 255)), 'Slime_Left': (128, 128, (60, 180, 80, 255)),
    'Slime_Left2': (128, 128, (60, 180, 80, 255)), 'Slime_Left3': (128, 128, (250, 170, 60, 255)),
    'stage ver_ravi6': (256, 448, (150, 120, 90, 255)), 'Slide_Wall2': (480, 608, (110, 100, 120, 255)),
    'new canon': (64, 64, (90, 90, 90, 255)), 'Bumper': (128, 64, (230, 80, 160, 255)),
    'enemy_ghost': (40, 80, (200, 200, 255, 200)), 'King': (256, 350, (200, 160, 40, 255)),
    'Aube': (64, 64, (255, 250, 200, 255)), 'Windmill': (608, 608, (255, 255, 255, 40)),
    'Slime_StaffRoll': (256, 96, (70, 200, 90, 255)), 'Construct': (768, 832, (120, 110, 100, 255)),
    'MagicSquare': (256, 256, (120, 60, 200, 120)), 'warp': (256, 256, (40, 10, 80, 90)),
    'bar2': (260, 192, (220, 220, 220, 110)), 'ItemBar1': (32, 32, (80, 200, 250, 255)),
    'Help': (2304, 512, (240, 240, 200, 255)), 'flare': (256, 192, (255, 230, 120, 120)),
    'Itemmes': (256, 256, (255, 255, 160, 255)), 'fire': (512, 512, (255, 120, 40, 60)),
    'destroy2': (512, 512, (200, 200, 200, 60)), 'shock': (512, 512, (200, 230, 255, 30)),
    'shock_b': (512, 512, (255, 200, 120, 40)), 'smoke': (64, 64, (220, 220, 220, 60)),
    'trace': (32, 32, (120, 230, 140, 60)), 'sphre': (512, 512, (255, 255, 220, 40)),
    '321go': (512, 384, (255, 220, 60, 255)), 'Point': (32, 32, (255, 255, 255, 255)),
    'clear': (392, 64, (255, 220, 60, 255)), 'game_over': (440, 80, (200, 30, 30, 255)),
    'Title': (512, 1096, (255, 210, 80, 255)), 'white_out': (800, 640, (255, 255, 255, 255)),
    'blackout': (800, 640, (0, 0, 0, 255)), 'botton': (512, 128, (235, 235, 235, 255)),
    'shadow': (64, 64, (0, 0, 0, 128)), 'Go': (64, 64, (255, 255, 255, 60)),
    'continue': (514, 128, (255, 255, 255, 255)), 'Back_Roll1': (800, 640, (40, 60, 110, 255)),
    'Back_Roll2': (800, 640, (50, 80, 130, 255)), 'StartMenu': (800, 640, (25, 35, 80, 255)),
    'backdrop2': (1024, 1024, (60, 90, 130, 255)), 'Lithograph': (280, 120, (170, 160, 140, 255)),
    'EndRoll_Message': (715, 254, (255, 255, 255, 255)), 'StaffRoll1': (300, 200, (230, 230, 255, 255)),
    'StaffRoll2': (300, 200, (230, 255, 230, 255)), 'StaffRoll3': (300, 200, (255, 230, 230, 255)),
    'wall_drop_LR': (32, 1248, (110, 100, 120, 255)), 'wall_drop_UD': (2016, 608, (110, 100, 120, 255)),
}
SOUNDS = ['unluckyday', 'BGM_StageClear', 'BGM_GameOver', 'BGM_EndRoll', 'SE_Jump', 'SE_HiJump',
          'SE_StateUp', 'SE_StateDown', 'SE_HitWall', 'SE_HitSwitch', 'SE_Select', 'SE_SelectGiveUp',
          'SE_Start1', 'SE_Start2', 'SE_GameStart', 'SE_Cannon', 'ExplosionD@11ST', 'fall', 'Score_open',
          'Hit_Bummper', 'Quick']

for name, (w, h, rgba) in TEXTURES.items():
    data = bytes(rgba) * (w * h)
    xnb(f'picture/{name}.xnb', 'Microsoft.Xna.Framework.Content.Texture2DReader',
        struct.pack('<iIII', 0, w, h, 1) + struct.pack('<I', len(data)) + data)

rate, ms = 22050, 200  # 16-bit mono PCM silence
samples = b'\x00\x00' * (rate * ms // 1000)
wave = struct.pack('<HHIIHHH', 1, 1, rate, rate * 2, 2, 16, 0)
for name in SOUNDS:
    xnb(f'bgm/{name}.xnb', 'Microsoft.Xna.Framework.Content.SoundEffectReader',
        struct.pack('<I', len(wave)) + wave + struct.pack('<I', len(samples)) + samples + struct.pack('<iii', 0, 0, ms))

xnb('Demo.xnb', 'Microsoft.Xna.Framework.Media.VideoStandInReader, slime', struct.pack('<iii', 720, 520, 5000))
