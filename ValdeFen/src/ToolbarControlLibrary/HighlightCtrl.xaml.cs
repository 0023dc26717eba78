using System.Windows;
using System.Windows.Controls;
using ValdeFen;

namespace ToolbarControlLibrary
{
	public partial class HighlightCtrl : UserControl
    {
        /// <summary>
        /// Holds a background canvas, a draggable thumb and an exit button.
        /// </summary>
        public HighlightCtrl()
		{
			this.InitializeComponent();
		}
	}
}
