using System.Windows;

namespace ValdeFen
{
    /// <summary>
    /// The main window: the board's canvas, and the host of the navigator, the menus, the settings
    /// window and the screen tools. Each part joins it in a file of its own
    /// (PowerInkWindow.Part.cs) through the Init hooks below.
    /// </summary>
    public partial class PowerInkWindow : Window
    {
        public static PowerInkWindow Instance;

        public PowerInkWindow()
        {
            Instance = this;
            InitializeComponent();
            InitSettings();
            InitCanvas();
            InitPages();
            InitMenus();
            InitTools();
            InitConfig();
        }

        partial void InitSettings();
        partial void InitCanvas();
        partial void InitPages();
        partial void InitMenus();
        partial void InitTools();
        partial void InitConfig();
    }
}
