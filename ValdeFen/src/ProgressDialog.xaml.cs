namespace ValdeFen
{
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for progressDialog.xaml
    /// </summary>
    public partial class ProgressDialog : UserControl
    {
        public double Value
        {
            get { return progressBar.Value; }
            set { progressBar.Value = value; }
        }

        public ProgressDialog()
        {
            InitializeComponent();
        }

        private void grdMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any left click on the overlay hides it; Hidden still reserves its layout space,
            // unlike Collapsed.
            this.Visibility = Visibility.Hidden;
        }
    }
}
