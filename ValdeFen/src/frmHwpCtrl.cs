using System.Windows.Forms;
using AxHWPCONTROLLib;

namespace ValdeFen
{
    /// <summary>
    /// The hidden form that hosts the HWP control (HwpCtrl ActiveX) for the HWP import: the
    /// navigator opens the document in axHwpCtrl1 and prints its pages to images.
    /// </summary>
    public class frmHwpCtrl : Form
    {
        public AxHwpCtrl axHwpCtrl1;

        public frmHwpCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.axHwpCtrl1 = new AxHwpCtrl();
            this.SuspendLayout();
            this.axHwpCtrl1.Dock = DockStyle.Fill;
            this.axHwpCtrl1.Name = "axHwpCtrl1";
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.axHwpCtrl1);
            this.Name = "frmHwpCtrl";
            this.ShowInTaskbar = false;
            this.Text = "frmHwpCtrl";
            this.ResumeLayout(false);
        }
    }
}
