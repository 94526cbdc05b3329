/*
 * Flags enum for the rounded corners of a rectangle, one bit per corner; each combined member
 * equals the OR of its corners, and All sets all four.
 */
using System;

[Flags]
public enum CornerCurveMode
{
    None = 0x00,

    TopLeft = 0x01,
    TopRight = 0x02,
    TopLeft_TopRight = 0x03,

    BottomLeft = 0x04,
    TopLeft_BottomLeft = 0x05,
    TopRight_BottomLeft = 0x06,
    TopLeft_TopRight_BottomLeft = 0x07,

    BottomRight = 0x08,
    BottomRight_TopLeft = 0x9,
    BottomRight_TopRight = 0xa,
    BottomRight_TopLeft_TopRight = 0xb,

    BottomRight_BottomLeft = 0xc,
    BottomRight_TopLeft_BottomLeft = 0xd,
    BottomRight_TopRight_BottomLeft = 0xe,


    All = 0xf,
}
