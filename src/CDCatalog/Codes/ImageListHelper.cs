/*
 * Enums that carry Windows image list and shell icon constants: system image list sizes, ILD_
 * drawing flags, ILS_ draw-state flags and shell icon state flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CDCatalog.Codes
{
    #region Constants & enum types

    public enum SysImageListSize : int
    {
        largeIcons = 0x0,
        smallIcons = 0x1,
        extraLargeIcons = 0x2,
    }

    /// <summary>
    /// Flags values combine with bitwise OR, e.g. ILD_TRANSPARENT | ILD_SELECTED gives 0x5.
    /// </summary>
    [Flags]
    public enum ImageListDrawItemConstants : int
    {
        ILD_NORMAL = 0x0,
        ILD_TRANSPARENT = 0x1,
        ILD_BLEND25 = 0x2,
        ILD_SELECTED = 0x4,
        ILD_MASK = 0x0010,
        ILD_IMAGE = 0x0020,
        ILD_ROP = 0x0040,
        ILD_PRESERVEALPHA = 0x1000,
        ILD_SCALE = 0x2000,
        ILD_DPISCALE = 0x4000
    }

    [Flags]
    public enum ImageListDrawStateConstants : int
    {
        ILS_NORMAL = 0x0,
        ILS_GLOW = 0x1,
        ILS_SHADOW = 0x2,
        ILS_SATURATE = 0x4,
        ILS_ALPHA = 0x8
    }

    [Flags]
    public enum ShellIconStateConstants : int
    {
        ShellIconStateNormal = 0,
        ShellIconStateLinkOverlay = 0x008000,
        ShellIconStateSelected = 0x010000,
        ShellIconStateOpen = 0x000002,
        ShellIconAddOverlays = 0x000020,
    }
    #endregion
}
