using System.Windows;

namespace ValdeFen
{
    /// <summary>
    /// The page-range dialog of the document imports (images, PDF, XPS, PowerPoint, Word, Excel,
    /// HWP): all pages or a range From..To, and how the pages are laid out — one page for each, or
    /// all on one page downward or to the right — fitted to the screen or not, on a transparent or
    /// white background. On OK it sets the navigator's layout flags; the navigator reads the range
    /// from rdoPart, cboFromPage and cboToPage itself (PrintPageSetting).
    /// </summary>
    public partial class windowOpenDocSel : Window
    {
        /// <summary>The dialog shown last.</summary>
        public static windowOpenDocSel CurrentInstance;

        /// <summary>Fit each imported page to the screen; kept for the next import.</summary>
        public static bool UnitFitPage;

        // Pages the range boxes list; a later page can be typed in.
        const int PAGE_LIST_COUNT = 100;

        readonly PageNavi2018 pageNavi;

        /// <summary>The navigator's version the dialog was opened for (2018).</summary>
        public int NaviVersion { get; private set; }

        public windowOpenDocSel(PageNavi2018 owner, int naviVersion)
        {
            InitializeComponent();
            pageNavi = owner;
            NaviVersion = naviVersion;
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
                Owner = Application.Current.MainWindow;

            for (int i = 1; i <= PAGE_LIST_COUNT; i++)
            {
                cboFromPage.Items.Add(i.ToString());
                cboToPage.Items.Add(i.ToString());
            }
            cboFromPage.SelectedIndex = 0;
            cboToPage.SelectedIndex = PAGE_LIST_COUNT - 1;

            chkUnitFitPage.IsChecked = UnitFitPage;
            if (owner != null)
            {
                rdoCombineBottom.IsChecked = owner.IsCombineDocument && owner.IsImportBottom;
                rdoCombineRight.IsChecked = owner.IsCombineDocument && !owner.IsImportBottom;
                rdoSeparate.IsChecked = !owner.IsCombineDocument;
                chkBackgroundOpacity.IsChecked = owner.IsBackgroundOpacity;
            }
        }

        /// <summary>The page number a range box holds ("3" or "3 page"), or 0 when it holds none.</summary>
        static int PageOf(string text)
        {
            int page;
            string first = (text ?? "").Split(' ')[0];
            return int.TryParse(first, out page) && page > 0 ? page : 0;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (rdoPart.IsChecked == true && (PageOf(cboFromPage.Text) == 0 || PageOf(cboToPage.Text) == 0))
            {
                Utils.MessageBoxShow("Pages: " + cboFromPage.Text + " - " + cboToPage.Text + "?");
                return;
            }
            UnitFitPage = chkUnitFitPage.IsChecked == true;
            if (pageNavi != null)
            {
                pageNavi.IsCombineDocument = rdoSeparate.IsChecked != true;
                pageNavi.setIsImportBottom(rdoCombineRight.IsChecked != true);
                pageNavi.IsBackgroundOpacity = chkBackgroundOpacity.IsChecked == true;
            }
            DialogResult = true;
        }
    }
}
