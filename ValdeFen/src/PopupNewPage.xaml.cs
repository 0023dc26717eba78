namespace ValdeFen
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for PopupNewPage.xaml
    /// </summary>
    public partial class PopupNewPage : Window
    {
        /// <summary>
        /// Set by the first button action, so a tap that raises both stylus-up and Click records
        /// and closes only once.
        /// </summary>
        private bool onjob = false;
        /// <summary>
        /// Yes for OK, No for No, Cancel for Paste All.
        /// </summary>
        public System.Nullable<System.Windows.MessageBoxResult> DialogResult2 = null;

        public PopupNewPage()
        {
            InitializeComponent();
            this.Closing += new CancelEventHandler(this.PopupNewPage_Closing);
        }

        private void PopupNewPage_Closing(object sender, CancelEventArgs e)
        {
            if (this.IsVisible == true)
            {
                // Capturing then releasing leaves no element holding mouse or stylus capture once
                // the window is gone.
                this.CaptureMouse();
                this.CaptureStylus();
                this.ReleaseMouseCapture();
                this.ReleaseStylusCapture();
            }

            this.Dispose();
        }

        private void Dispose()
        {
            // A close without any button choice, such as from the title bar, reports No.
            if (!this.DialogResult2.HasValue)
            {
                this.DialogResult2 = new System.Nullable<System.Windows.MessageBoxResult>(MessageBoxResult.No);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (onjob == true)
                return;

            onjob = true;
            // Null when forwarded from the stylus handlers.
            if (e != null)
                e.Handled = true;

            this.DialogResult2 = new System.Nullable<System.Windows.MessageBoxResult>(System.Windows.MessageBoxResult.Yes);

            this.Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            if (onjob == true)
                return;

            onjob = true;
            if (e != null)
                e.Handled = true;

            this.DialogResult2 = new System.Nullable<System.Windows.MessageBoxResult>(System.Windows.MessageBoxResult.No);

            this.Close();
        }

        private void btnPasteAll_Click(object sender, RoutedEventArgs e)
        {
            if (onjob == true)
                return;

            onjob = true;
            if (e != null)
                e.Handled = true;

            this.DialogResult2 = new System.Nullable<System.Windows.MessageBoxResult>(MessageBoxResult.Cancel);

            this.Close();
        }

        private void btnOk_StylusButtonUp(object sender, StylusButtonEventArgs e)
        {
            e.Handled = true;
            btnOk_Click(null, null);
        }

        private void btnNo_StylusButtonUp(object sender, StylusButtonEventArgs e)
        {
            e.Handled = true;
            btnNo_Click(null, null);
        }

        private void btnPasteAll_StylusButtonUp(object sender, StylusButtonEventArgs e)
        {
            e.Handled = true;
            btnPasteAll_Click(null, null);
        }
    }
}
