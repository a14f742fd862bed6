// Stand-in for the CAD's drawing-database enumerations.
using System;

namespace NordaRia.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
    }

    public enum LineWeight
    {
        ByLineWeightDefault = -3,
        ByBlock = -2,
        ByLayer = -1,
        LineWeight000 = 0,
        LineWeight005 = 5,
        LineWeight009 = 9,
        LineWeight013 = 13,
        LineWeight015 = 15,
        LineWeight018 = 18,
        LineWeight020 = 20,
        LineWeight025 = 25,
        LineWeight030 = 30,
        LineWeight035 = 35,
        LineWeight040 = 40,
        LineWeight050 = 50,
        LineWeight053 = 53,
        LineWeight060 = 60,
        LineWeight070 = 70,
        LineWeight080 = 80,
        LineWeight090 = 90,
        LineWeight100 = 100,
        LineWeight106 = 106,
        LineWeight120 = 120,
        LineWeight140 = 140,
        LineWeight158 = 158,
        LineWeight200 = 200,
        LineWeight211 = 211,
    }

    /// <summary>
    /// The CAD's enumeration also has an intersect value, 1; this stub leaves it out and has only
    /// unite and subtract.
    /// </summary>
    public enum BooleanOperationType
    {
        BoolUnite = 0,
        BoolSubtract = 2,
    }

    public enum HatchPatternType
    {
        PreDefined = 1,
    }

    [Flags]
    public enum HatchLoopTypes
    {
        Outermost = 16,
    }

    public enum TextHorizontalMode
    {
        TextLeft = 0,
        TextCenter = 1,
        TextRight = 2,
        TextAlign = 3,
        TextMid = 4,
        TextFit = 5,
    }

    public enum TextVerticalMode
    {
        TextBase = 0,
        TextVerticalMid = 2,
        TextTop = 3,
    }

    public enum PlotType
    {
        Display = 0,
        Extents = 1,
        Limits = 2,
        View = 3,
        Window = 4,
        Layout = 5,
    }

    public enum PlotRotation
    {
        Degrees000 = 0,
    }

    public enum PlotPaperUnit
    {
        Millimeters = 1,
    }
}
