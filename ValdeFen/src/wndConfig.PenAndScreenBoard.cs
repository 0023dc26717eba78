using System;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using PenTouchCommon;
using Microsoft.Windows.Controls;
using System.Windows.Forms;
using System.Drawing;
using Localization;

namespace ValdeFen
{
    /// <summary>
    /// wndConfig.xaml에 대한 상호 작용 논리
    /// </summary>
    /// 
    public partial class wndConfig : Window
    {
        /// <summary>
        /// Eraser size spinner. Content must hold a boxed int, or the unboxing cast below throws.
        /// Steps are 10 and the lower bound is 10.
        /// </summary>
        private void btnEraserSize_Spin(object sender, SpinEventArgs e)
        {            
            var spinner = (ButtonSpinner)sender;
            int val = (int)spinner.Content;
            if (e.Direction == SpinDirection.Increase)
            {
                // A value under 10 snaps to 10 rather than adding 10, so 5 becomes 10, not 15. A
                // value of 300 or more is set to 300.
                if (val < 10)
                    val = 10;
                else if (val >= 300) val = 300;
                else val = val + 10;
            }
            else
            {
                // The decrement is floored at 10. For example 20 becomes 10, and 10 drops to 0 and
                // is raised back to 10.
                val = val - 10;
                if (val < 10) val = 10;
            }
            spinner.Content = val;
            
            // The setting is written on every click, not when the window closes.
            RegiHelperSrc.Instance.EraserSize = val;
        }

        private void btnDataDirectory_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var path = fbd.SelectedPath;
                // Only txtDataDirectory receives the chosen folder in this handler. Cancelling
                // leaves the text unchanged.
                txtDataDirectory.Text = path;
                
            }
             
            this.InvalidateVisual();
        }

        private void btnContentLibDirectory_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var path = fbd.SelectedPath;
                
                // The folder is stored before the popup handler runs, so the handler sees the new
                // folder.
                RegiHelperSrc.Instance.ContentsLibDirectory = path;

                // The popup's open handler is reused to refresh the library and is passed null
                // event args.
                PowerInkWindow.Instance.PopupContentLib_Opened(sender, null);
            }

            this.InvalidateVisual();
        }

        
        private void btnCustomProgramPath_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new OpenFileDialog();
            fbd.Filter = "Program Files | *.exe;*.com;*.cmd;*.bat | All files | *.*";
            // The "as string" cast gives null when the resource is not a string, and the dialog
            // then keeps its default title.
            fbd.Title = LocalizationManager.LocalizationProvider.GetValue("wndConfig.selectprogramBTN") as string;
            fbd.RestoreDirectory = true;
            
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var pFileName = fbd.FileName;

                // The path is stored as soon as a file is picked. Cancelling keeps the previous
                // path.
                RegiHelperSrc.Instance.CustomProgramPath = pFileName;  
            }

            this.InvalidateVisual();
        }

        /// <summary>
        /// Both pen-kind combos write the same OptPenKind, so whichever changed last decides the
        /// stored value. The index is stored, not the item, so reordering the items changes the
        /// meaning of saved values.
        /// </summary>
        private void cbPenKind_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var index = cbPenKind.SelectedIndex;
            cbPenKind.SelectedIndex = index;
            RegiHelperSrc.Instance.OptPenKind = index;            
        }     

        private void cbPenKind2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            var index = cbPenKind2.SelectedIndex;
                   
            cbPenKind2.SelectedIndex = index;
            RegiHelperSrc.Instance.OptPenKind = index;            
        }

        /// <summary>
        /// Pen thickness spinner, stepping by 1 within 1 to 99. Content must hold a boxed int.
        /// </summary>
        private void btnPenThickOpt_Spin(object sender, SpinEventArgs e)
        {
            var spinner = (ButtonSpinner)sender;
            int val = (int)spinner.Content;
            if (e.Direction == SpinDirection.Increase)
            {

                // A value of 99 stays 99, and 98 becomes 99.
                if (val >= 99)
                    val = 99;
                else val = val + 1;
            }
            else
            {
                // At the floor the decrement is undone: 1 becomes 0 and then 1 again.
                val = val - 1;
                if (val < 1) val = val + 1;
            }
            spinner.Content = val;

            RegiHelperSrc.Instance.OptPenThick = val;            

        }

        /// <summary>
        /// The dialog's System.Drawing.Color is copied channel by channel into a WPF Color. The
        /// button background shows it and the setting stores its text form.
        /// </summary>
        private void btnPenColorOpt_Click(object sender, RoutedEventArgs e)
        {
            var colorDialog = new ColorDialog();
            colorDialog.AllowFullOpen = true;
            colorDialog.AnyColor = true;
            colorDialog.SolidColorOnly = true;

            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                byte a = colorDialog.Color.A;
                byte r = colorDialog.Color.R;
                byte g = colorDialog.Color.G;
                byte b = colorDialog.Color.B;
                btnPenColorOpt.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
                // WPF Color text is "#AARRGGBB", so opaque red is stored as "#FFFF0000". Readers
                // of OptPenColor must parse that form.
                RegiHelperSrc.Instance.OptPenColor = System.Convert.ToString(System.Windows.Media.Color.FromArgb(a, r, g, b));
            }

            this.InvalidateVisual();
        }

        private void btnBoardColorOpt_Click(object sender, RoutedEventArgs e)
        {
            var colorDialog = new ColorDialog();
            colorDialog.AllowFullOpen = true;
            colorDialog.AnyColor = true;
            colorDialog.SolidColorOnly = true;
            

            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                byte a = colorDialog.Color.A;
                byte r = colorDialog.Color.R;
                byte g = colorDialog.Color.G;
                byte b = colorDialog.Color.B;
                btnBoardColorOpt.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
                // Stored in the same "#AARRGGBB" form as the pen colour.
                RegiHelperSrc.Instance.OptBoardColor = System.Convert.ToString(System.Windows.Media.Color.FromArgb(a, r, g, b));
            }

            this.InvalidateVisual();
        }

        /// <summary>
        /// Fills the six board previews from the settings. An empty setting shows the placeholder.
        /// A path to an existing file shows that image. A path that no longer names a file is reset
        /// to "" in the settings and gets the placeholder, so stale paths are removed whenever this
        /// runs.
        /// </summary>
        private void InitScreenBoardImg()
        {

            // Only an exact "" counts as unset. An unset board must therefore be stored as ""
            // rather than null, since null skips this branch and goes to the file check.
            if (RegiHelperSrc.Instance.ScreenBoardOrange == "")
            {
                imgOrange.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                // FileInfo resolves a relative stored path against the process's current
                // directory.
                if (findFileimg(RegiHelperSrc.Instance.ScreenBoardOrange))
                    imgOrange.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(RegiHelperSrc.Instance.ScreenBoardOrange, UriKind.RelativeOrAbsolute));
                else
                {
                    RegiHelperSrc.Instance.ScreenBoardOrange = "";
                    imgOrange.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                }

            }

            if (RegiHelperSrc.Instance.ScreenBoardYellow == "")
            {
                imgYellow.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                if (findFileimg(RegiHelperSrc.Instance.ScreenBoardYellow))
                    imgYellow.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(RegiHelperSrc.Instance.ScreenBoardYellow, UriKind.RelativeOrAbsolute));
                else
                {
                    RegiHelperSrc.Instance.ScreenBoardYellow = "";
                    imgYellow.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                }

            }

            if (RegiHelperSrc.Instance.ScreenBoardGreen == "")
            {
                imgGreen.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                if (findFileimg(RegiHelperSrc.Instance.ScreenBoardGreen))
                    imgGreen.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(RegiHelperSrc.Instance.ScreenBoardGreen, UriKind.RelativeOrAbsolute));
                else
                {
                    RegiHelperSrc.Instance.ScreenBoardGreen = "";
                    imgGreen.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                }

            }

            if (RegiHelperSrc.Instance.ScreenBoardBlue == "")
            {
                imgBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                if (findFileimg(RegiHelperSrc.Instance.ScreenBoardBlue))
                    imgBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(RegiHelperSrc.Instance.ScreenBoardBlue, UriKind.RelativeOrAbsolute));
                else
                {
                    RegiHelperSrc.Instance.ScreenBoardBlue = "";
                    imgBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                }

            }

            if (RegiHelperSrc.Instance.ScreenBoardCobaltBlue == "")
            {
                imgCobaltBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                if (findFileimg(RegiHelperSrc.Instance.ScreenBoardCobaltBlue))
                    imgCobaltBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(RegiHelperSrc.Instance.ScreenBoardCobaltBlue, UriKind.RelativeOrAbsolute));
                else
                {
                    RegiHelperSrc.Instance.ScreenBoardCobaltBlue = "";
                    imgCobaltBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                }
            }

            if (RegiHelperSrc.Instance.ScreenBoardPurple == "")
            {
                imgPurple.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                if (findFileimg(RegiHelperSrc.Instance.ScreenBoardPurple))
                    imgPurple.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(RegiHelperSrc.Instance.ScreenBoardPurple, UriKind.RelativeOrAbsolute));
                else
                {
                    RegiHelperSrc.Instance.ScreenBoardPurple = "";
                    imgPurple.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                }
            }

            

        }
        /// <summary>
        /// Returns true only for an existing file, and a folder path gives false. Illegal path
        /// characters make the FileInfo constructor throw instead of returning false.
        /// </summary>
        bool findFileimg(string fPath)
        {
         FileInfo f1 = new FileInfo(fPath);
         return f1.Exists;
        }
        /// <summary>
        /// Clears the orange board image. The five other colour handlers below repeat these steps
        /// for their own board.
        /// </summary>
        private void btnOrange_Click(object sender, RoutedEventArgs e)
        {
            // Any answer other than Yes leaves the preview and the setting as they were.
            var result = System.Windows.Forms.MessageBox.Show("Do you want to delete?", System.Windows.Application.Current.MainWindow.Title, System.Windows.Forms.MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                imgOrange.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                // The setting is cleared before the board refresh, so a refresh that reads it sees
                // the empty value.
                RegiHelperSrc.Instance.ScreenBoardOrange = "";

                // The board refresh is skipped until the main ink window reports that loading has
                // completed.
                Action action = delegate {
                    if (PowerInkWindow.Instance.isLoadCompleted)
                        PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                };
                // Click handlers run on this window's dispatcher thread, so Invoke runs the
                // delegate at once and returns after it finishes.
                this.Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Sets the orange board image. The five other colour handlers below follow the same order.
        /// </summary>
        private void btnOrangeImg_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new OpenFileDialog();
            fbd.Filter = "Image files | *.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff | All files | *.*";
            fbd.Title = "Select a ScreenBoard image file";
            fbd.RestoreDirectory = true;
            
            try
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The preview is built before the setting is stored. If the file cannot be
                    // opened or decoded as an image, the exception goes to the catch and the old
                    // setting stays. The dialog returns an absolute path, which the Uri(string)
                    // constructor requires.
                    imgOrange.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(fbd.FileName)); 
                    RegiHelperSrc.Instance.ScreenBoardOrange = fbd.FileName;
                    Action action = delegate {
                        if (PowerInkWindow.Instance.isLoadCompleted)
                            PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                    };
                    // The refresh runs only after the new path has been stored.
                    this.Dispatcher.Invoke(action);                  
                     
                }
                this.InvalidateVisual();
            }
            catch (Exception ex)
            {
               // Failures from the dialog, the image load or the board refresh all end here as a
               // message box. Nothing is rethrown.
               System.Windows.MessageBox.Show("File Open Error : " + ex.Message, 
                    System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }


        /// <summary>
        /// Same steps as btnOrange_Click, for the yellow board.
        /// </summary>
        private void btnYellow_Click(object sender, RoutedEventArgs e)
        {
            var result = System.Windows.Forms.MessageBox.Show("Do you want to delete?", System.Windows.Application.Current.MainWindow.Title, System.Windows.Forms.MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                imgYellow.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                RegiHelperSrc.Instance.ScreenBoardYellow = "";

                Action action = delegate {
                    if (PowerInkWindow.Instance.isLoadCompleted)
                        PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                };
                this.Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Same steps as btnOrangeImg_Click. The setting changes only after the yellow preview has
        /// loaded.
        /// </summary>
        private void btnYellowImg_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new OpenFileDialog();
            fbd.Filter = "Image files | *.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff | All files | *.*";
            fbd.Title = "Select a ScreenBoard image file";
            fbd.RestoreDirectory = true;

            try
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    imgYellow.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(fbd.FileName)); 
                    RegiHelperSrc.Instance.ScreenBoardYellow = fbd.FileName;
                    Action action = delegate {
                        if (PowerInkWindow.Instance.isLoadCompleted)
                            PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                    };
                    this.Dispatcher.Invoke(action);                  
                }
                this.InvalidateVisual();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("File Open Error : " + ex.Message,
                     System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Same steps as btnOrange_Click, for the green board.
        /// </summary>
        private void btnGreen_Click(object sender, RoutedEventArgs e)
        {
            var result = System.Windows.Forms.MessageBox.Show("Do you want to delete?", System.Windows.Application.Current.MainWindow.Title, System.Windows.Forms.MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                imgGreen.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                RegiHelperSrc.Instance.ScreenBoardGreen = "";

                Action action = delegate {
                    if (PowerInkWindow.Instance.isLoadCompleted)
                        PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                };
                this.Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Same steps as btnOrangeImg_Click, for the green board.
        /// </summary>
        private void btnGreenImg_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new OpenFileDialog();
            fbd.Filter = "Image files | *.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff | All files | *.*";
            fbd.Title = "Select a ScreenBoard image file";
            fbd.RestoreDirectory = true;

            try
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    imgGreen.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(fbd.FileName)); 
                    RegiHelperSrc.Instance.ScreenBoardGreen = fbd.FileName;
                    Action action = delegate {
                        if (PowerInkWindow.Instance.isLoadCompleted)
                            PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                    };
                    this.Dispatcher.Invoke(action);                  
                }
                this.InvalidateVisual();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("File Open Error : " + ex.Message,
                     System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Same steps as btnOrange_Click, for the blue board.
        /// </summary>
        private void btnBlue_Click(object sender, RoutedEventArgs e)
        {
            var result = System.Windows.Forms.MessageBox.Show("Do you want to delete?", System.Windows.Application.Current.MainWindow.Title, System.Windows.Forms.MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                imgBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                RegiHelperSrc.Instance.ScreenBoardBlue = "";

                Action action = delegate {
                    if (PowerInkWindow.Instance.isLoadCompleted)
                        PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                };
                this.Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Same steps as btnOrangeImg_Click, for the blue board.
        /// </summary>
        private void btnBlueImg_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new OpenFileDialog();
            fbd.Filter = "Image files | *.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff | All files | *.*";
            fbd.Title = "Select a ScreenBoard image file";
            fbd.RestoreDirectory = true;

            try
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    imgBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(fbd.FileName)); 
                    RegiHelperSrc.Instance.ScreenBoardBlue = fbd.FileName;
                    Action action = delegate {
                        if (PowerInkWindow.Instance.isLoadCompleted)
                            PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                    };
                    this.Dispatcher.Invoke(action);                  
                }
                this.InvalidateVisual();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("File Open Error : " + ex.Message,
                     System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }


        /// <summary>
        /// Same steps as btnOrange_Click, for the cobalt blue board.
        /// </summary>
        private void btnCobaltBlue_Click(object sender, RoutedEventArgs e)
        {
            var result = System.Windows.Forms.MessageBox.Show("Do you want to delete?", System.Windows.Application.Current.MainWindow.Title, System.Windows.Forms.MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                imgCobaltBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                RegiHelperSrc.Instance.ScreenBoardCobaltBlue = "";

                Action action = delegate {
                    if (PowerInkWindow.Instance.isLoadCompleted)
                        PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                };
                this.Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Same steps as btnOrangeImg_Click, for the cobalt blue board.
        /// </summary>
        private void btnCobaltBlueImg_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new OpenFileDialog();
            fbd.Filter = "Image files | *.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff | All files | *.*";
            fbd.Title = "Select a ScreenBoard image file";
            fbd.RestoreDirectory = true;

            try
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    imgCobaltBlue.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(fbd.FileName)); 
                    RegiHelperSrc.Instance.ScreenBoardCobaltBlue = fbd.FileName;
                    Action action = delegate {
                        if (PowerInkWindow.Instance.isLoadCompleted)
                            PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                    };
                    this.Dispatcher.Invoke(action);                  
                }
                this.InvalidateVisual();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("File Open Error : " + ex.Message,
                     System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }


        /// <summary>
        /// Same steps as btnOrange_Click, for the purple board.
        /// </summary>
        private void btnPurple_Click(object sender, RoutedEventArgs e)
        {
            var result = System.Windows.Forms.MessageBox.Show("Do you want to delete?", System.Windows.Application.Current.MainWindow.Title, System.Windows.Forms.MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                imgPurple.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("images/NoImage.png", UriKind.RelativeOrAbsolute));
                RegiHelperSrc.Instance.ScreenBoardPurple = "";

                Action action = delegate {
                    if (PowerInkWindow.Instance.isLoadCompleted)
                        PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                };
                this.Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Same steps as btnOrangeImg_Click, for the purple board.
        /// </summary>
        private void btnPurpleImg_Click(object sender, RoutedEventArgs e)
        {
            var fbd = new OpenFileDialog();
            fbd.Filter = "Image files | *.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff | All files | *.*";
            fbd.Title = "Select a ScreenBoard image file";
            fbd.RestoreDirectory = true;

            try
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    imgPurple.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(fbd.FileName)); 
                    RegiHelperSrc.Instance.ScreenBoardPurple = fbd.FileName;
                    Action action = delegate {
                        if (PowerInkWindow.Instance.isLoadCompleted)
                            PowerInkWindow.Instance.screenBoard.InitBoardBackground();
                    };
                    this.Dispatcher.Invoke(action);                  
                }
                this.InvalidateVisual();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("File Open Error : " + ex.Message,
                     System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
