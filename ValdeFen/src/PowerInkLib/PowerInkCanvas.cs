using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using ValdeFen;

namespace PowerInkLib
{
    /// <summary>The board's writing surface: an InkCanvas with the program's editing helpers.</summary>
    public partial class PowerInkCanvas : InkCanvas
    {
        /// <summary>Set when strokes or children change; the pages clear it once they have saved.</summary>
        public bool IsModified;

        /// <summary>While set, added or removed strokes are not recorded for undo.</summary>
        public bool skipUndoRedoStack;

        /// <summary>
        /// Counts the editing gestures (a pen, mouse or touch down to up). Undo items of one
        /// gesture carry the same count, so e.g. the pieces of one point-erase merge into one item.
        /// </summary>
        public int EditingOperationCount;

        /// <summary>The kind of pen the page was last written with (set when a page is made).</summary>
        public MyBrushTypes BrushType = MyBrushTypes.Normal;

        public PowerInkCanvas()
        {
            Strokes.StrokesChanged += Strokes_Changed;
            StrokesReplaced += (s, e) =>
            {
                e.PreviousStrokes.StrokesChanged -= Strokes_Changed;
                e.NewStrokes.StrokesChanged += Strokes_Changed;
                IsModified = true;
            };
        }

        void Strokes_Changed(object sender, StrokeCollectionChangedEventArgs e)
        {
            IsModified = true;
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            IsModified = true;
        }

        #region gestures
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // A stylus or touch gesture is counted in its own handlers (its mouse events are
            // promoted from it).
            if (e.StylusDevice == null)
                EditingOperationCount++;
            base.OnPreviewMouseDown(e);
        }

        protected override void OnPreviewStylusDown(StylusDownEventArgs e)
        {
            EditingOperationCount++;
            base.OnPreviewStylusDown(e);
        }
        #endregion

        #region page helpers
        /// <summary>
        /// The background images of the page (children tagged ItemDesc BACKGROUND), from the
        /// startIndex-th on, in z-order; null when there are none.
        /// </summary>
        public Image[] getBackgroundImages(int startIndex)
        {
            Image[] images = Children.OfType<Image>()
                .Where(img => img.Tag is ItemDesc && ((ItemDesc)img.Tag).ContentType == ItemDesc.CONTENT_TYPE.BACKGROUND)
                .Skip(startIndex).ToArray();
            return images.Length == 0 ? null : images;
        }

        /// <summary>All the pictures on the page, in z-order.</summary>
        public Image[] getAllImages()
        {
            return Children.OfType<Image>().ToArray();
        }

        /// <summary>
        /// Strokes read back from a saved page (XAML keeps only plain strokes) become again the
        /// pen strokes they were drawn as (NormalPenStroke, PressureStroke, HighlightPenStroke,
        /// known by the type name each keeps in its property data). Unless recordUndo is set, the
        /// exchange is not recorded for undo.
        /// </summary>
        public void ReInitCustomStrokes(bool recordUndo)
        {
            bool skip = skipUndoRedoStack;
            skipUndoRedoStack = !recordUndo;
            try
            {
                foreach (Stroke stroke in Strokes.ToList())
                {
                    if (stroke.GetType() != typeof(Stroke) || !stroke.ContainsPropertyData(PenStrokeTypes.StrokeTypeGuid))
                        continue;
                    Stroke typed = PenStrokeTypes.Create(stroke.GetPropertyData(PenStrokeTypes.StrokeTypeGuid) as string,
                        stroke.StylusPoints, stroke.DrawingAttributes);
                    if (typed != null)
                        Strokes.Replace(stroke, new StrokeCollection { typed });
                }
            }
            finally
            {
                skipUndoRedoStack = skip;
            }
        }

        /// <summary>
        /// Adds a filled polygon (points in canvas coordinates) turned by angle degrees about its
        /// centre; opacity (0..1) is the fill's alpha.
        /// </summary>
        public Polygon AddPolygon(PointCollection points, Color color, double opacity, double angle)
        {
            Color fill = color;
            fill.A = (byte)Math.Round(255.0 * Math.Max(0.0, Math.Min(1.0, opacity)));
            Polygon polygon = new Polygon { Points = points, Fill = new SolidColorBrush(fill) };
            if (angle != 0 && points.Count > 0)
            {
                double cx = points.Average(p => p.X), cy = points.Average(p => p.Y);
                polygon.RenderTransform = new RotateTransform(angle, cx, cy);
            }
            polygon.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.SHAPE, polygon, "");
            Children.Add(polygon);
            return polygon;
        }

        /// <summary>
        /// Adds a text block of an imported page. (x, y) + (dx, dy) is the text's baseline start
        /// (SVG text position); rect.Width, when set, is the wrapping width. textDecoration
        /// "underline"/"line-through" and textAnchor "middle"/"end" follow SVG.
        /// </summary>
        public TextBlock PenToText2(string text, double size, string family, Rect rect, Color color, string textDecoration,
            string style, string weight, string textAnchor, double angle, double x, double y, double dx, double dy)
        {
            TextBlock tb = new TextBlock { Text = text, Foreground = new SolidColorBrush(color) };
            if (size > 0) tb.FontSize = size;
            if (!string.IsNullOrEmpty(family)) tb.FontFamily = new FontFamily(family.Replace("'", ""));
            if (string.Equals(style, "italic", StringComparison.OrdinalIgnoreCase)) tb.FontStyle = FontStyles.Italic;
            if (string.Equals(weight, "bold", StringComparison.OrdinalIgnoreCase) || weight == "700") tb.FontWeight = FontWeights.Bold;
            if (string.Equals(textDecoration, "underline", StringComparison.OrdinalIgnoreCase)) tb.TextDecorations = TextDecorations.Underline;
            else if (string.Equals(textDecoration, "line-through", StringComparison.OrdinalIgnoreCase)) tb.TextDecorations = TextDecorations.Strikethrough;
            if (rect.Width > 0)
            {
                tb.Width = rect.Width;
                tb.TextWrapping = TextWrapping.Wrap;
            }
            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double left = x + dx, top = y + dy - tb.FontSize * tb.FontFamily.Baseline;
            if (string.Equals(textAnchor, "middle", StringComparison.OrdinalIgnoreCase)) left -= tb.DesiredSize.Width / 2;
            else if (string.Equals(textAnchor, "end", StringComparison.OrdinalIgnoreCase)) left -= tb.DesiredSize.Width;
            if (angle != 0)
                tb.RenderTransform = new RotateTransform(angle, x + dx - left, y + dy - top);
            InkCanvas.SetLeft(tb, left);
            InkCanvas.SetTop(tb, top);
            tb.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.TEXTBLOCK, tb, "");
            Children.Add(tb);
            return tb;
        }

        /// <summary>
        /// Adds the movie of an imported page's video element: href under docRoot, placed at
        /// (x, y) plus the translate of transform, w x h in size. A Flash movie (requiredExtension
        /// or href naming swf) is shown in a web browser, anything else in a MediaElement.
        /// </summary>
        public FrameworkElement AddWebBrowserWithFlash(string h, string href, string id, string requiredExtension, string transform,
            string w, string x, string y, string docRoot)
        {
            string path = href ?? "";
            if (!string.IsNullOrEmpty(docRoot) && !System.IO.Path.IsPathRooted(path) && !path.Contains("://"))
                path = System.IO.Path.Combine(docRoot, path.Replace('/', System.IO.Path.DirectorySeparatorChar));
            Uri uri;
            if (!Uri.TryCreate(path, UriKind.Absolute, out uri))
                return null;
            bool flash = path.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)
                || (requiredExtension ?? "").IndexOf("flash", StringComparison.OrdinalIgnoreCase) >= 0;
            FrameworkElement element;
            if (flash)
            {
                WebBrowser browser = new WebBrowser();
                browser.Source = uri;
                element = browser;
                element.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.FLASH, element, path);
            }
            else
            {
                element = new MediaElement { Source = uri, LoadedBehavior = MediaState.Manual, Stretch = Stretch.Uniform };
                element.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.MOVIE, element, path);
            }
            double left = SubUtils.ToDouble(x, 0), top = SubUtils.ToDouble(y, 0);
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(transform ?? "", @"translate\(\s*([-\d.eE]+)[\s,]+([-\d.eE]+)");
            if (m.Success)
            {
                left += SubUtils.ToDouble(m.Groups[1].Value, 0);
                top += SubUtils.ToDouble(m.Groups[2].Value, 0);
            }
            element.Width = SubUtils.ToDouble(w, 320);
            element.Height = SubUtils.ToDouble(h, 240);
            InkCanvas.SetLeft(element, left);
            InkCanvas.SetTop(element, top);
            Children.Add(element);
            return element;
        }
        #endregion
    }
}
