using System;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace PowerInkLib
{
    /// <summary>
    /// The pen stroke types. Each keeps its type name in its property data (saved with the strokes),
    /// so a page read back can make its strokes these types again (PowerInkCanvas.ReInitCustomStrokes).
    /// </summary>
    public static class PenStrokeTypes
    {
        public static readonly Guid StrokeTypeGuid = new Guid("6B4E6F1C-2D0A-4C53-9B0E-5A7C3E1D8F21");

        public static Stroke Create(string typeName, StylusPointCollection stylusPoints, DrawingAttributes drawingAttributes)
        {
            switch (typeName)
            {
                case "NormalPenStroke": return new NormalPenStroke(stylusPoints, drawingAttributes);
                case "PressureStroke": return new PressureStroke(stylusPoints, drawingAttributes);
                case "HighlightPenStroke": return new HighlightPenStroke(stylusPoints, drawingAttributes);
            }
            return null;
        }

        internal static void Mark(Stroke stroke)
        {
            stroke.AddPropertyData(StrokeTypeGuid, stroke.GetType().Name);
        }
    }

    /// <summary>A stroke of the ordinary pen.</summary>
    public class NormalPenStroke : Stroke
    {
        public NormalPenStroke(StylusPointCollection stylusPoints)
            : base(stylusPoints)
        {
            DrawingAttributes.IgnorePressure = true;
            PenStrokeTypes.Mark(this);
        }

        public NormalPenStroke(StylusPointCollection stylusPoints, DrawingAttributes drawingAttributes)
            : base(stylusPoints, drawingAttributes)
        {
            PenStrokeTypes.Mark(this);
        }
    }

    /// <summary>
    /// A stroke whose width follows the pen pressure. While staticbSimple is set (e.g. during a
    /// drag of the floating eraser) it is drawn without pressure, which is quicker to draw.
    /// </summary>
    public class PressureStroke : Stroke
    {
        public static bool staticbSimple = false;

        public PressureStroke(StylusPointCollection stylusPoints)
            : base(stylusPoints)
        {
            DrawingAttributes.IgnorePressure = false;
            PenStrokeTypes.Mark(this);
        }

        public PressureStroke(StylusPointCollection stylusPoints, DrawingAttributes drawingAttributes)
            : base(stylusPoints, drawingAttributes)
        {
            PenStrokeTypes.Mark(this);
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            if (staticbSimple && !drawingAttributes.IgnorePressure)
            {
                drawingAttributes = drawingAttributes.Clone();
                drawingAttributes.IgnorePressure = true;
            }
            base.DrawCore(drawingContext, drawingAttributes);
        }
    }

    /// <summary>A see-through highlighter stroke.</summary>
    public class HighlightPenStroke : Stroke
    {
        public HighlightPenStroke(StylusPointCollection stylusPoints)
            : base(stylusPoints)
        {
            DrawingAttributes.IsHighlighter = true;
            PenStrokeTypes.Mark(this);
        }

        public HighlightPenStroke(StylusPointCollection stylusPoints, DrawingAttributes drawingAttributes)
            : base(stylusPoints, drawingAttributes)
        {
            PenStrokeTypes.Mark(this);
        }
    }
}
