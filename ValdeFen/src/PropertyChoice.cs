/*
 * Lets a property grid edit drawing items by wrapping each FrameworkElement in a proxy object
 * whose public properties read and write the element directly. GetItemProxy picks the proxy
 * subclass from the item's ItemDesc.ContentType, and each proxy exposes only the properties that
 * suit its element kind, such as text and font for labels or stroke for shapes. The attributes on
 * those properties give the grid its category, label, description, editor and number range. The
 * three Localized attribute classes turn resource keys into text through
 * LocalizationManager.LocalizationProvider. The proxies hold nothing but the element reference, so
 * each getter reads the live element and each setter changes it at once.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using Sample4.CustomTypeEditors.MyEditors;
using System.Resources;
using WpfPropertyGrid;
using Localization;
using PowerInkLib;

namespace ValdeFen
{
    /// <summary>
    /// The base constructor is called without a name, so the base DisplayName is empty. This
    /// override fetches the text for resourceName on every read and casts it, so a provider result
    /// that is not a string throws InvalidCastException, while a null result passes through as
    /// null.
    /// </summary>
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string resourceName;

        public LocalizedDisplayNameAttribute(string resourceName)
        {
            this.resourceName = resourceName;
        }

        public override string DisplayName
        {
            get
            {
                return (string)LocalizationManager.LocalizationProvider.GetValue(resourceName);
            }
        }
    }

    /// <summary>
    /// The base class holds the category key and calls GetLocalizedString with it once; this
    /// override looks it up.
    /// </summary>
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        private readonly string resourceName;

        public LocalizedCategoryAttribute(string resourceName)
            : base(resourceName)
        {
            this.resourceName = resourceName;
        }

        /// <summary>
        /// value is the key handed to the base constructor. Because the base keeps the result of
        /// its single call, an existing instance does not pick up a later language change, unlike
        /// the display name and description.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return (string)LocalizationManager.LocalizationProvider.GetValue(value);
        }
    }

    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string resourceName;

        public LocalizedDescriptionAttribute(string resourceName)
        {
            this.resourceName = resourceName;
        }

        public override string Description
        {
            get
            {
                // The text is looked up anew on each read, like the display name, so it follows
                // the provider's current language.
                return (string)LocalizationManager.LocalizationProvider.GetValue(resourceName);
            }
        }
    }

    /// <summary>
    /// This is the base for every proxy, and component is the wrapped element. Each shown subclass
    /// constructor sets component and throws ArgumentNullException on null. The members here assume
    /// an element positioned with InkCanvas attached properties.
    /// </summary>
    public class DrawingItemProxy
    {
        public FrameworkElement component;

        public enum BitmapEffectType
        {
            None,
            Shadow,
            Glow,
            Blur

        }

        /// <summary>
        /// Returns null when idesc is null or its ContentType has no case below. di is passed on
        /// unchecked, so a null di with LABEL, TEXTBOX, TEXTBLOCK or SHAPE reaches a constructor
        /// that throws ArgumentNullException. No case builds a PowerInkCanvasItemProxy.
        /// </summary>
        public static DrawingItemProxy GetItemProxy(FrameworkElement di, ItemDesc idesc)
        {
            if (idesc == null)
                return null;

            switch (idesc.ContentType)
            {
                // LABEL and TEXTBOX share ControlItemProxy, whose Text property reads either.
                case ItemDesc.CONTENT_TYPE.LABEL:
                    return new ControlItemProxy(di);
                case ItemDesc.CONTENT_TYPE.TEXTBOX:
                    return new ControlItemProxy(di);
                case ItemDesc.CONTENT_TYPE.TEXTBLOCK:
                    return new TextBlockItemProxy(di);
                case ItemDesc.CONTENT_TYPE.SHAPE:
                    return new ShapePathItemProxy(di);
                case ItemDesc.CONTENT_TYPE.MOVIE:
                    return new MediaItemProxy(di);
                case ItemDesc.CONTENT_TYPE.IMAGE:
                    return new ImageItemProxy(di);
                case ItemDesc.CONTENT_TYPE.WEB:
                    return new WebBrowserItemProxy(di);
                case ItemDesc.CONTENT_TYPE.FLASH:
                    return new FlashItemProxy(di);
                case ItemDesc.CONTENT_TYPE.PPT:
                    return new PptItemProxy(di);
                case ItemDesc.CONTENT_TYPE.XAML:
                    return new XamlItemProxy(di);
            }

            // Types not listed above produce no proxy, so callers get null here as well as for a
            // null idesc.
            return null;
        }

        [LocalizedCategory("Attr.Category.Screen")]
        [LocalizedDisplayName("Attr.DisplayName.Location")]
        [LocalizedDescription("Attr.Description.Location")]
        public Rect RectBounds
        {
            // Each part is rounded with Math.Round's default to-even rule, so a left of 10.5 shows
            // as 10 and 11.5 shows as 12. An unset InkCanvas.Left or an Auto Width is NaN and
            // stays NaN.
            get
            {
                double left = Math.Round(InkCanvas.GetLeft(component), 0);
                double top = Math.Round(InkCanvas.GetTop(component), 0);
                double width = Math.Round(component.Width, 0);
                double height = Math.Round(component.Height, 0);

                return new Rect(left, top, width, height);
            }
            set
            {
                // The setter writes the values unrounded, so setting a left of 10.4 leaves the
                // element at 10.4 while the grid reads back 10.
                InkCanvas.SetLeft(component, value.Left);
                InkCanvas.SetTop(component, value.Top);
                component.Width = value.Width;
                component.Height = value.Height;
            }
        }


        /// <summary>
        /// These attributes use fixed Korean strings rather than resource keys, so this entry does
        /// not follow the LocalizationProvider's language.
        /// </summary>
        [Category("효과")]
        [DisplayName("회전 중심 좌표")]
        [Editor(typeof(PointPropertyValueEditor), typeof(PropertyValueEditor))]
        public Point RenderTransformOrigin
        {
            get
            {
                // WPF measures this origin relative to the element's size: 0,0 is the top-left
                // corner and 0.5,0.5 is the centre for transforms applied through RenderTransform.
                return component.RenderTransformOrigin;
            }
            set
            {
                component.RenderTransformOrigin = value;
            }
        }

        [LocalizedCategory("Attr.Category.Effect")]
        [LocalizedDisplayName("Attr.DisplayName.Opacity")]
        [LocalizedDescription("Attr.Description.Opacity")]
        [Editor(typeof(WpfPropertyGrid.ValueEditors.SliderPropertyValueEditor), typeof(WpfPropertyGrid.PropertyValueEditor))]
        [NumberRange(0, 1, 0.1, 2)]
        public double Opacity
        {
            get
            {
                // UIElement.Opacity runs from 0, which is invisible, to 1, which is fully opaque,
                // and it fades the element's children too.
                return component.Opacity;
            }
            set
            {
                component.Opacity = value;
            }
        }


        Color effectColor = Colors.Black;
    }

    /// <summary>
    /// Used for LABEL and TEXTBOX items. Most members cast with "as Control", so a component that
    /// is not a Control gives null and the next call throws NullReferenceException.
    /// </summary>
    public class ControlItemProxy : DrawingItemProxy
    {
        public ControlItemProxy(FrameworkElement comp)
        {
            if (comp == null)
                throw new ArgumentNullException("component");
            component = comp;
        }

        public bool EffectShadow { set { } }

        [LocalizedCategory("Attr.Category.Screen")]
        [LocalizedDisplayName("Attr.DisplayName.FgColor")]
        [LocalizedDescription("Attr.Description.FgColor")]
        public Color ForColor
        {
            get
            {
                // The cast requires a SolidColorBrush foreground, so a gradient or any other brush
                // throws InvalidCastException.
                return ((SolidColorBrush)(component as Control).GetValue(Control.ForegroundProperty)).Color;
            }
            // The setter always stores a new SolidColorBrush as a local value, which replaces any
            // brush from a style or template. BackColor does the same.
            set
            {
                (component as Control).SetValue(Control.ForegroundProperty, new SolidColorBrush(value));
            }
        }


        [LocalizedCategory("Attr.Category.Screen")]
        [LocalizedDisplayName("Attr.DisplayName.BgColor")]
        [LocalizedDescription("Attr.Description.BgColor")]
        public Color BackColor
        {
            get
            {
                // Casting a null Background yields null, so for a control with no background,
                // reading .Color throws NullReferenceException instead of reporting a colour.
                return ((SolidColorBrush)(component as Control).GetValue(Control.BackgroundProperty)).Color;
            }
            set
            {
                (component as Control).SetValue(Control.BackgroundProperty, new SolidColorBrush(value));
            }
        }

        [LocalizedCategory("Attr.Category.Screen")]
        [LocalizedDisplayName("Attr.DisplayName.HorizAlign")]
        [LocalizedDescription("Attr.Description.HorizAlign")]
        public HorizontalAlignment HorizAlignment
        {
            get
            {
                // HorizontalContentAlignment places the content inside the control's box, while
                // RectBounds sets the control's own position. TextBlockItemProxy, by contrast,
                // sets HorizontalAlignment.
                return (HorizontalAlignment)(component as Control).GetValue(Control.HorizontalContentAlignmentProperty);
            }
            set
            {
                (component as Control).SetValue(Control.HorizontalContentAlignmentProperty, value);
            }
        }

        [LocalizedCategory("Attr.Category.Screen")]
        [LocalizedDisplayName("Attr.DisplayName.VertiAlign")]
        [LocalizedDescription("Attr.Description.VertiAlign")]
        public VerticalAlignment VerticAlignment
        {
            get
            {
                return (VerticalAlignment)(component as Control).GetValue(Control.VerticalContentAlignmentProperty);
            }
            set
            {
                (component as Control).SetValue(Control.VerticalContentAlignmentProperty, value);
            }
        }

        [LocalizedCategory("Attr.Category.Text")]
        [LocalizedDisplayName("Attr.DisplayName.Text")]
        [LocalizedDescription("Attr.Description.Text")]
        public string Text
        {
            get
            {
                // A Label's content must be a string, else the cast throws.
                if (component is TextBox) return ((TextBox)component).Text;
                // If the component is neither a TextBox nor a Label, the "as" cast gives null and
                // this line throws.
                return (string)(component as Label).GetValue(ContentControl.ContentProperty);
            }
            set
            {
                // The setter uses the same test and writes Label content as a string.
                if (component is TextBox) ((TextBox)component).Text = value;
                else (component as Label).SetValue(ContentControl.ContentProperty, value);
            }
        }

        [LocalizedCategory("Attr.Category.Font")]
        [LocalizedDisplayName("Attr.DisplayName.FontName")]
        [LocalizedDescription("Attr.Description.FontName")]
        public FontFamily FontName
        {
            get
            {
                return (FontFamily)(component as Control).GetValue(Control.FontFamilyProperty);
            }
            set
            {
                (component as Control).SetValue(Control.FontFamilyProperty, value);
            }
        }

        [LocalizedCategory("Attr.Category.Font")]
        [LocalizedDisplayName("Attr.DisplayName.FontSize")]
        [LocalizedDescription("Attr.Description.FontSize")]
        [Editor(typeof(WpfPropertyGrid.ValueEditors.SliderPropertyValueEditor), typeof(WpfPropertyGrid.PropertyValueEditor))]
        [NumberRange(0, 150, 0.1)]
        public double FontSize
        {
            get
            {
                return (double)(component as Control).GetValue(Control.FontSizeProperty);
            }
            set
            {
                (component as Control).SetValue(Control.FontSizeProperty, value);
            }
        }
    }

    /// <summary>
    /// GetItemProxy does not build this proxy. Its Opacity hides the base member of that name and
    /// works on the alpha channel of the canvas Background, from 0 to 255. Only the background
    /// fades; ink and child elements keep full opacity.
    /// </summary>
    public class PowerInkCanvasItemProxy : DrawingItemProxy
    {
        public PowerInkCanvasItemProxy(FrameworkElement comp)
        {
            if (comp == null)
                throw new ArgumentNullException("component");
            this.component = comp;
        }

        [LocalizedCategory("Attr.Category.Screen")]
        [LocalizedDisplayName("Attr.DisplayName.Alpha")]
        [LocalizedDescription("Attr.Description.Alpha")]
        [Editor(typeof(WpfPropertyGrid.ValueEditors.SliderPropertyValueEditor), typeof(WpfPropertyGrid.PropertyValueEditor))]
        [NumberRange(0, 255, 1)]
        public double Opacity
        {
            get
            {
                // A component that is not a PowerInkCanvas makes pinkc null, so the next access
                // throws NullReferenceException. The setter behaves the same way.
                var pinkc = component as PowerInkCanvas;

                if (pinkc.Background is SolidColorBrush)
                {
                    var scb = (pinkc.Background as SolidColorBrush).Color;
                    return scb.A;
                }
                else if (pinkc.Background is LinearGradientBrush)
                {
                    // For gradients only stop 0 is read. After the setter runs, stop 0 holds the
                    // raised edge alpha rather than the value that was set.
                    var lgb = (pinkc.Background as LinearGradientBrush).GradientStops[0].Color;
                    return lgb.A;
                }
                else
                {
                    // This branch also covers a null Background, because "is" is false for null,
                    // so the grid shows 0.
                    return Colors.Transparent.A;
                }
            }
            set
            {
                var pinkc = component as PowerInkCanvas;

                if (pinkc.Background is SolidColorBrush)
                {
                    var scb = (pinkc.Background as SolidColorBrush).Color;
                    // The cast truncates, so 127.9 becomes 127. Color is a struct, so the changed
                    // copy has to go into a new brush, which also works when the old brush is
                    // frozen.
                    scb.A = (byte)value;
                    pinkc.Background = new SolidColorBrush(scb);
                }
                else if (pinkc.Background is LinearGradientBrush)
                {
                    // opa is the requested alpha as a fraction, and opa2 adds 0.3 for the two
                    // outer stops, capped at 1. For a value of 100, opa is about 0.392, opa2 is
                    // about 0.692, and the outer stops get (byte)(0.692 × 255) = 176 after
                    // truncation. For 255, opa2 would be 1.3 and is capped, so all four stops
                    // become 255.
                    var opa = ((double)value) / 255.0;
                    var opa2 = opa + 0.3;
                    if (opa2 > 1.0)
                    {
                        opa2 = 1.0;
                    }

                    // Only a gradient with exactly four stops is changed. With any other stop
                    // count, or for brush types other than solid and linear gradient, the setter
                    // leaves the background as it is.
                    if ((pinkc.Background as LinearGradientBrush).GradientStops.Count == 4)
                    {
                        var gs = (pinkc.Background as LinearGradientBrush).GradientStops;
                        var lgb = gs[0].Color;
                        lgb.A = (byte)(((double)opa2) * 255.0);
                        // Unlike the solid case, this edits the existing stops in place, which
                        // needs a brush that is not frozen. Each Color is a struct copy, so it has
                        // to be written back to take effect.
                        gs[0].Color = lgb;

                        lgb = gs[1].Color;
                        lgb.A = (byte)(((double)opa) * 255.0);
                        gs[1].Color = lgb;

                        lgb = gs[2].Color;
                        lgb.A = (byte)(((double)opa) * 255.0);
                        gs[2].Color = lgb;

                        lgb = gs[3].Color;
                        lgb.A = (byte)(((double)opa2) * 255.0);
                        gs[3].Color = lgb;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Used for TEXTBLOCK items. Like ControlItemProxy, it throws NullReferenceException on use if
    /// the component is not a TextBlock. Several of its attributes are fixed Korean strings rather
    /// than resource keys.
    /// </summary>
    public class TextBlockItemProxy : DrawingItemProxy
    {
        public TextBlockItemProxy(FrameworkElement component)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            this.component = component;
        }

        public bool EffectShadow { set { } }

        [Category("화면")]
        [DisplayName("전경색")]
        [Description("전경색을 선택하세요")]
        public Color ForColor
        {
            get
            {
                // Control.ForegroundProperty and TextBlock.ForegroundProperty both add ownership
                // to TextElement.ForegroundProperty, so reading it from a TextBlock reaches the
                // same value. The cast still needs a solid brush.
                return ((SolidColorBrush)(component as TextBlock).GetValue(Control.ForegroundProperty)).Color;
            }
            set
            {
                (component as TextBlock).SetValue(Control.ForegroundProperty, new SolidColorBrush(value));
            }
        }

        [Category("화면")]
        [DisplayName("배경색")]
        [Description("배경색을 선택하세요")]
        public Brush BackColor
        {
            get
            {
                // TextBlock has no background by default, so this returns null in that case. A
                // non-solid brush, including one assigned through this setter, throws
                // InvalidCastException here.
                return (SolidColorBrush)(component as TextBlock).Background;
            }
            set
            {
                (component as TextBlock).Background = value;
            }
        }

        [Category("화면")]
        [DisplayName("수평 맞춤")]
        [Description("좌측,중앙,우측")]
        public HorizontalAlignment HorizAlignment
        {
            get
            {
                // This aligns the TextBlock itself within its parent's slot, not the text inside
                // it.
                return (HorizontalAlignment)(component as TextBlock).GetValue(FrameworkElement.HorizontalAlignmentProperty);
            }
            set
            {
                (component as TextBlock).SetValue(FrameworkElement.HorizontalAlignmentProperty, value);
            }
        }

        [Category("화면")]
        [DisplayName("수직 맞춤")]
        [Description("상단,가운데,하단")]
        public VerticalAlignment VerticAlignment
        {
            get
            {
                return (VerticalAlignment)(component as TextBlock).GetValue(FrameworkElement.VerticalAlignmentProperty);
            }
            set
            {
                (component as TextBlock).SetValue(FrameworkElement.VerticalAlignmentProperty, value);
            }
        }

        [Category("입력")]
        [DisplayName("문장")]
        public string Text
        {
            get
            {
                return (string)(component as TextBlock).GetValue(TextBlock.TextProperty);
            }
            set
            {
                (component as TextBlock).SetValue(TextBlock.TextProperty, value);
            }
        }

        [LocalizedCategory("Attr.Category.Effect")]
        [LocalizedDisplayName("Attr.DisplayName.MultiLine")]
        [LocalizedDescription("Attr.Description.MultiLine")]
        public TextWrapping MultiLine
        {
            get
            {
                // NoWrap keeps the text on one line, while Wrap and WrapWithOverflow break it at
                // the element's width.
                return (TextWrapping)(component as TextBlock).GetValue(TextBlock.TextWrappingProperty);
            }
            set
            {
                (component as TextBlock).SetValue(TextBlock.TextWrappingProperty, value);
            }
        }

        [LocalizedCategory("Attr.Category.Font")]
        [LocalizedDisplayName("Attr.DisplayName.FontName")]
        [LocalizedDescription("Attr.Description.FontName")]
        public FontFamily FontName
        {
            get
            {
                return (FontFamily)(component as TextBlock).GetValue(TextBlock.FontFamilyProperty);
            }
            set
            {
                // A null value is ignored, so the current font stays.
                if (value != null)
                    (component as TextBlock).SetValue(TextBlock.FontFamilyProperty, value);
            }
        }

        [LocalizedCategory("Attr.Category.Font")]
        [Editor(typeof(WpfPropertyGrid.ValueEditors.SliderPropertyValueEditor), typeof(WpfPropertyGrid.PropertyValueEditor))]
        [LocalizedDisplayName("Attr.DisplayName.FontSize")]
        [LocalizedDescription("Attr.Description.FontSize")]
        [NumberRange(0, 150, 0.1)]
        public double FontSize
        {
            get
            {
                return (double)(component as TextBlock).GetValue(TextBlock.FontSizeProperty);
            }
            set
            {
                (component as TextBlock).SetValue(TextBlock.FontSizeProperty, value);
            }
        }
    }

    /// <summary>
    /// Used for SHAPE items. Both members require a Shape, one for the stroke thickness and one for
    /// the stroke colour.
    /// </summary>
    public class ShapePathItemProxy : DrawingItemProxy
    {
        public ShapePathItemProxy(FrameworkElement component)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            this.component = component;
        }

        [LocalizedDisplayName("Attr.DisplayName.BorderWidth")]
        [LocalizedCategory("Attr.Category.Effect")]
        [LocalizedDescription("Attr.Description.BrrderWidth")]
        [Editor(typeof(WpfPropertyGrid.ValueEditors.SliderPropertyValueEditor), typeof(WpfPropertyGrid.PropertyValueEditor))]
        [NumberRange(0, 300, 1)]
        public double BorderWidth
        {
            get
            {
                // StrokeThickness is measured in device-independent units, and 0 draws no outline.
                return (component as Shape).StrokeThickness;
            }
            set
            {
                (component as Shape).StrokeThickness = value;
            }
        }

        [LocalizedCategory("Attr.Category.Brush")]
        [LocalizedDescription("Attr.Description.BroderColor")]
        [LocalizedDisplayName("Attr.DisplayName.BorderColor")]
        public Color StrokeBrush
        {
            get
            {
                // The "as" cast turns a null or non-solid stroke into Transparent instead of
                // throwing. The setter always replaces the stroke with a solid brush.
                var sb = (component as Shape).Stroke as SolidColorBrush;
                return (sb != null) ? sb.Color : Colors.Transparent;
            }
            set
            {
                (component as Shape).Stroke = new SolidColorBrush(value);
            }
        }
    }
}
