using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ValdeFen
{
    /// <summary>
    /// The two-person board's panel (PowerInkWindow.m_Panel2ManBoard): a palette for each writer.
    /// The settings' CanvasEditingMode keeps both palettes' buttons in step with the canvas mode.
    /// </summary>
    public class Panel2ManBoard : Grid
    {
        public Panel2ManPalette LeftPalette = new Panel2ManPalette();
        public Panel2ManPalette RightPalette = new Panel2ManPalette();

        public Panel2ManBoard()
        {
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(RightPalette, 1);
            Children.Add(LeftPalette);
            Children.Add(RightPalette);
        }

        /// <summary>Back to writing: the erasers are let go and a pen is chosen where none is.</summary>
        public void doPaletteButtonSetting()
        {
            foreach (Panel2ManPalette p in new[] { LeftPalette, RightPalette })
            {
                p.chkEraser1.IsChecked = false;
                p.chkEraser2.IsChecked = false;
                if (p.chkPen1.IsChecked != true && p.chkPen2.IsChecked != true && p.chkPen3.IsChecked != true)
                    p.chkPen1.IsChecked = true;
            }
        }
    }

    /// <summary>One writer's palette: three pens, four colours, three thicknesses, two erasers.</summary>
    public class Panel2ManPalette : StackPanel
    {
        public ToggleButton chkPen1 = new ToggleButton(), chkPen2 = new ToggleButton(), chkPen3 = new ToggleButton();
        public ToggleButton chkColor1 = new ToggleButton(), chkColor2 = new ToggleButton(), chkColor3 = new ToggleButton(), chkColor4 = new ToggleButton();
        public ToggleButton chkTh2 = new ToggleButton(), chkTh3 = new ToggleButton(), chkTh4 = new ToggleButton();
        public ToggleButton chkEraser1 = new ToggleButton(), chkEraser2 = new ToggleButton();

        public Panel2ManPalette()
        {
            foreach (ToggleButton b in new[] { chkPen1, chkPen2, chkPen3, chkColor1, chkColor2, chkColor3, chkColor4, chkTh2, chkTh3, chkTh4, chkEraser1, chkEraser2 })
                Children.Add(b);
        }
    }
}
