using System.Windows;

namespace ValdeFen
{
    /// <summary>
    /// The main window: the board's canvas, and the host of the navigator, the menus, the settings
    /// window and the screen tools.
    /// </summary>
    public partial class PowerInkWindow : Window
    {
        public static PowerInkWindow Instance;

        public PowerInkWindow()
        {
            Instance = this;
            InitializeComponent();
        }
    }
}
