namespace ValdeFen
{
    /// <summary>The pen, highlighter, shape and eraser kinds that the menus and the canvas use.</summary>
    public enum MyBrushTypes
    {
        Normal, Pressure, Highlighter, Markerpen, MagicPen, MagicPenKb, DOTTED_LINE,
        BALL_DIAGRAM_REVISION, BALL_ELLIPSE, BALL_HORIZONTAL, BALL_HORIZONTAL2, BALL_INDICATE,
        BALL_POLYGON, BALL_RECTANGLE, BALL_RIGHT_ANGLE_TRIANGLE, BALL_STRAIT, BALL_TRIANGLE, BALL_WAVE,
        EraseAll, EraseCustom, ErasePartial, Erase_ByFile, Erase_Circle, Erase_MarkerpenCircle,
        Erase_MarkerpenRectangle, Erase_Rectangle, Erase_Stroke, Erase_StrokePartialMarkerpen,
        Erase_StrokePartialPen, Erase_Whiteboard,
        // The menus' buttons store these names for the same pens that the canvas compares above.
        NATIVE_NORMAL = Normal, NATIVE_PRESSURESENS = Pressure, Highlight = Highlighter, BALL_HIGH_LIGHT = Highlighter,
    }
}
