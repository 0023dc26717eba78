#!/usr/bin/env python3
# Writes Negative.ps, GrayscaleAndNegative2.ps and Grayscale.ps, the ps_2_0 pixel shaders that
# NegativeEffect, GrayscaleAndNegativeEffect and GrayscaleEffect load (no shader compiler runs here, so the DirectX 9 token stream is
# assembled by hand). WPF hands the sampler s0 premultiplied colours, so "1 - x" is written "a - x".
#
# Negative.ps (c0 = FilterColor, white by default):
#     texld r0, t0, s0 ; add r1.xyz, r0.w, -r0 ; mul r1.xyz, r1, c0 ; mov r1.w, r0.w ; mov oC0, r1
# GrayscaleAndNegative2.ps (c0.x = DesaturationFactor, the settings' WhiteFactor, -1..2):
#     gray = dot(rgb, (0.299, 0.587, 0.114)); neg = a - gray
#     f in 0..1 lightens neg toward white (neg + f*(a - neg)); f < 0 darkens it (times 1 + f)
# Grayscale.ps (c0.x = DesaturationFactor, 0 by default): gray = dot(rgb, (0.299, 0.587, 0.114)),
#     alpha kept; f lightens or darkens gray as above (f = 0: plain grey)
import os, struct

def dst(reg_type, num, mask=0xF, sat=False):
    return 0x80000000 | ((reg_type & 7) << 28) | ((reg_type >> 3) << 11) | (mask << 16) | (0x100000 if sat else 0) | num

def src(reg_type, num, swz=0xE4, neg=False):
    return 0x80000000 | ((reg_type & 7) << 28) | ((reg_type >> 3) << 11) | (swz << 16) | (0x1000000 if neg else 0) | num

TEMP, INPUT, CONST, TEXTURE, COLOROUT, SAMPLER = 0, 1, 2, 3, 8, 10
X, Y, Z, W = 0x00, 0x55, 0xAA, 0xFF          # replicate swizzles
MOV, ADD, MAD, MUL, DP3, DCL, TEXLD, DEF = 0x01, 0x02, 0x04, 0x05, 0x08, 0x1F, 0x42, 0x51

def ins(op, *tokens):
    return [op | (len(tokens) << 24)] + list(tokens)

def f(v):
    return struct.unpack('<I', struct.pack('<f', v))[0]

HEAD = ([0xFFFF0200]                                            # ps_2_0
        + ins(DCL, 0x80000000, dst(TEXTURE, 0, 0x3))            # dcl t0.xy
        + ins(DCL, 0x90000000, dst(SAMPLER, 0))                 # dcl_2d s0
        + ins(TEXLD, dst(TEMP, 0), src(TEXTURE, 0), src(SAMPLER, 0)))   # texld r0, t0, s0
END = [0x0000FFFF]

negative = (HEAD
    + ins(ADD, dst(TEMP, 1, 0x7), src(TEMP, 0, W), src(TEMP, 0, neg=True))   # add r1.xyz, r0.w, -r0
    + ins(MUL, dst(TEMP, 1, 0x7), src(TEMP, 1), src(CONST, 0))               # mul r1.xyz, r1, c0
    + ins(MOV, dst(TEMP, 1, 0x8), src(TEMP, 0, W))                           # mov r1.w, r0.w
    + ins(MOV, dst(COLOROUT, 0), src(TEMP, 1))                               # mov oC0, r1
    + END)

# r1.y lightened (0 < c0.x) or darkened (c0.x < 0) into a grey of alpha r0.w, written to oC0
LEVEL = (ins(MOV, dst(TEMP, 2, 0x1, sat=True), src(CONST, 0, X))          # mov_sat r2.x, c0.x
    + ins(MOV, dst(TEMP, 2, 0x2, sat=True), src(CONST, 0, X, neg=True))      # mov_sat r2.y, -c0.x
    + ins(ADD, dst(TEMP, 1, 0x4), src(TEMP, 0, W), src(TEMP, 1, Y, neg=True))  # add r1.z, r0.w, -r1.y
    + ins(MAD, dst(TEMP, 1, 0x8), src(TEMP, 2, X), src(TEMP, 1, Z), src(TEMP, 1, Y))  # mad r1.w, r2.x, r1.z, r1.y
    + ins(MAD, dst(TEMP, 3, 0x1), src(TEMP, 2, Y, neg=True), src(TEMP, 1, W), src(TEMP, 1, W))  # mad r3.x, -r2.y, r1.w, r1.w
    + ins(MOV, dst(TEMP, 4, 0x7), src(TEMP, 3, X))                           # mov r4.xyz, r3.x
    + ins(MOV, dst(TEMP, 4, 0x8), src(TEMP, 0, W))                           # mov r4.w, r0.w
    + ins(MOV, dst(COLOROUT, 0), src(TEMP, 4))                               # mov oC0, r4
    + END)

gray_neg = ([0xFFFF0200]
    + ins(DEF, dst(CONST, 1), f(0.299), f(0.587), f(0.114), f(0.0))          # def c1, luma
    + HEAD[1:]
    + ins(DP3, dst(TEMP, 1, 0x1), src(TEMP, 0), src(CONST, 1))               # dp3 r1.x, r0, c1
    + ins(ADD, dst(TEMP, 1, 0x2), src(TEMP, 0, W), src(TEMP, 1, X, neg=True))  # add r1.y, r0.w, -r1.x
    + LEVEL)

grayscale = ([0xFFFF0200]
    + ins(DEF, dst(CONST, 1), f(0.299), f(0.587), f(0.114), f(0.0))          # def c1, luma
    + HEAD[1:]
    + ins(DP3, dst(TEMP, 1, 0x2), src(TEMP, 0), src(CONST, 1))               # dp3 r1.y, r0, c1
    + LEVEL)

here = os.path.dirname(os.path.abspath(__file__))
for name, toks in (("Negative.ps", negative), ("GrayscaleAndNegative2.ps", gray_neg), ("Grayscale.ps", grayscale)):
    with open(os.path.join(here, name), "wb") as fh:
        fh.write(struct.pack('<%dI' % len(toks), *toks))
