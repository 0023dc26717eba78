using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using System.Windows.Ink;
using PowerInkLib;
using System.Windows.Resources;
using System.Drawing;
using PenTouchA03;
using PenTouchCommon;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Windows.Controls;  // spinner button 제어..

namespace ValdeFen
{
    /// <summary>
    /// wndConfig.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndConfig : System.Windows.Window
    {
        // 화면 네비게이션 속도
        void sliderScreenNavi_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Each edition shows at most one of the three palette combo boxes. Flex shows none,
            // A03 shows comboBox_LiteA03, XMedia and A01/2016/A02 show comboBox_Lite, and the rest
            // show comboBox1. Only XMedia uses the _Lite menu size panel.
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClassFlex)
            {
                ckleftToRightMainMenu.Visibility = System.Windows.Visibility.Hidden;
                comboBox_LiteA03.Visibility = System.Windows.Visibility.Hidden;
                comboBox1.Visibility = Visibility.Hidden;
                comboBox_Lite.Visibility = System.Windows.Visibility.Hidden;
                lblPaletteAce.Visibility = System.Windows.Visibility.Hidden;
                lblPaletteClass.Visibility = System.Windows.Visibility.Visible;
                this.ckBackgroundImageEffect.Visibility = System.Windows.Visibility.Hidden;

                this.stpMenuSizeRatio_Lite.Visibility = System.Windows.Visibility.Hidden;
                this.stpMenuSizeRatio.Visibility = System.Windows.Visibility.Visible;

                this.stpMenuSizeRatio2018.Visibility = System.Windows.Visibility.Hidden;
                this.stpMenuSizeRatio2018Sft.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClassXMedia)
            {
                comboBox_LiteA03.Visibility = Visibility.Hidden;
                comboBox_Lite.Visibility = Visibility.Visible;
                comboBox1.Visibility = System.Windows.Visibility.Hidden;

                this.stpMenuSizeRatio_Lite.Visibility = System.Windows.Visibility.Visible;
                this.stpMenuSizeRatio.Visibility = System.Windows.Visibility.Hidden;

                this.stpMenuSizeRatio2018.Visibility = System.Windows.Visibility.Hidden;
                this.stpMenuSizeRatio2018Sft.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClassA01 ||
                RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClass2016 || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClassA02)
            {
                comboBox_LiteA03.Visibility = Visibility.Hidden;
                comboBox_Lite.Visibility = Visibility.Visible;
                comboBox1.Visibility = System.Windows.Visibility.Hidden;

                this.stpMenuSizeRatio_Lite.Visibility = System.Windows.Visibility.Hidden;
                this.stpMenuSizeRatio.Visibility = System.Windows.Visibility.Visible;
                this.lblPaletteClass.Visibility = System.Windows.Visibility.Visible;
                this.stpMenuSizeRatio2016.Visibility = System.Windows.Visibility.Visible;

                this.stpMenuSizeRatio2018.Visibility = System.Windows.Visibility.Hidden;
                this.stpMenuSizeRatio2018Sft.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClassA03)
            {
                comboBox_LiteA03.Visibility = System.Windows.Visibility.Visible;
                comboBox_Lite.Visibility = Visibility.Hidden;
                comboBox1.Visibility = System.Windows.Visibility.Hidden;

                this.stpMenuSizeRatio_Lite.Visibility = System.Windows.Visibility.Hidden;
                this.stpMenuSizeRatio.Visibility = System.Windows.Visibility.Visible;
                this.lblPaletteClass.Visibility = System.Windows.Visibility.Visible;
                this.stpMenuSizeRatio2016.Visibility = System.Windows.Visibility.Hidden;
                // Only A03 shows the 2018 size panels.
                this.stpMenuSizeRatio2018.Visibility = System.Windows.Visibility.Visible;
                this.stpMenuSizeRatio2018Sft.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                comboBox_LiteA03.Visibility = System.Windows.Visibility.Hidden;
                comboBox_Lite.Visibility = System.Windows.Visibility.Hidden;
                comboBox1.Visibility = System.Windows.Visibility.Visible;
                this.stpMenuSizeRatio_Lite.Visibility = System.Windows.Visibility.Hidden;
                this.stpMenuSizeRatio.Visibility = System.Windows.Visibility.Visible;

                this.stpMenuSizeRatio2018.Visibility = System.Windows.Visibility.Hidden;
                this.stpMenuSizeRatio2018Sft.Visibility = System.Windows.Visibility.Hidden;
            }

            // A failure here is shown with its stack trace, and loading continues.
            try
            {
                sliderScreenNavi.Value = RegiHelperSrc.Instance.ScreenNaviSpeed;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
            }

            // The ID is filled only when saving it is enabled.
            if (RegiHelperSrc.Instance.FtpSiteIDSave)
            {
                txtFTP_ID.Text = RegiHelperSrc.Instance.FtpSiteID;
            }

            // Decryption is attempted only when saving is enabled and a value is stored.
            if (RegiHelperSrc.Instance.FtpSitePasswordSave && !String.IsNullOrEmpty(RegiHelperSrc.Instance.FtpSitePassword))
            {
                try //암호 복호화가 가능할 때만... (다른 키에 의해 암호화되어 있으면 예외 발생함.. 이럴때는 그냥 암호 없이ㅡ 시작함..
                {
                    // The password is stored encrypted with Data.authCode. It decrypts only under
                    // that same code.
                    txtFTP_PW.Password = UtilCrypto.DecryptStringAES(RegiHelperSrc.Instance.FtpSitePassword, Data.authCode);
                }
                catch (System.Exception e1)
                {
                    txtFTP_PW.Password = "";
                }
            }

            // Forcing index 0 when nothing is selected gives the cast below an item to focus.
            if (leftMenu.SelectedIndex == -1)
            {
                leftMenu.SelectedIndex = 0;
            }
            ListBoxItem item = leftMenu.SelectedItem as ListBoxItem;
            item.Focus();

            if (CPPTMake.Instance != null && CPPTMake.objApp != null)
            {
                this.ckTopMost.IsEnabled = false;   // 프리젠테이션 활성화될 때는.. 강사용 기능임.. 강사 모드에서는 항상 Topmost임..
            }

            // The basic panels are shown for every edition.
            this.stpBasic1.Visibility = System.Windows.Visibility.Visible;
            this.stpBasic2.Visibility = System.Windows.Visibility.Visible;
            this.stpBasic3.Visibility = System.Windows.Visibility.Visible;
        }

        void btnScreenNavi_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            // The current value comes from the spinner's own content, which must be a boxed
            // double. The other spinners read the stored setting instead.
            double iValue = (double)spinner.Content;
            if (e.Direction == SpinDirection.Increase)
            {
                iValue = iValue + 1;
                // Clamping to the slider limits keeps the spinner and the stored speed within the
                // slider's range. The step is 1.
                if (iValue > sliderScreenNavi.Maximum) iValue = sliderScreenNavi.Maximum;           // 최대 100%
            }
            else
            {
                iValue = iValue - 1;
                if (iValue < sliderScreenNavi.Minimum) iValue = sliderScreenNavi.Minimum; // 최고 20%
            }
            spinner.Content = iValue;
            RegiHelperSrc.Instance.ScreenNaviSpeed = iValue;
        }

        void TabItem_Loaded(object sender, RoutedEventArgs e)
        {
        }

        void txtAuthSerial_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Fills the serial only when the box is empty, the auth file exists, and its first
            // line is non-empty.
            if (txtAuthSerial.Text.Length == 0 && File.Exists(PowerInkWindow.Instance.AuthPathFile2) && PowerInkWindow.strFileLine[0] != null && PowerInkWindow.strFileLine[0].Length > 0)
            { txtAuthSerial.Text = PowerInkWindow.strFileLine[0]; }
        }

        void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            // Credentials are saved before the upload, so the save choices persist even if the
            // upload fails.
            ftpIdPwdSave();
            // Upload is disabled and Cancel enabled for the whole transfer. The finally block
            // reverses this.
            lblFtpMessage.Visibility = System.Windows.Visibility.Hidden;
            lblFtpCancel.Visibility = System.Windows.Visibility.Hidden;
            btnFTP_UploadCancel.IsEnabled = true;
            btnFTP_Upload.IsEnabled = false;

            FileInfo upFile = null;

            // doCancel is static, so it is shared by every UtilFtp instance. It must be cleared
            // before each upload, or a cancel from an earlier run would stop this one at once.
            UtilFtp.doCancel = false;
            try
            {
                try
                {
                    upFile = new FileInfo(txtFTP_File.Text);
                    long fileLength = upFile.Length;    // 파일이 없으면 여기서 예외 발생
                }
                catch (ArgumentException e1) // 파일명이 비워 있을 때 (null pointer..에러)
                {
                    string errmsg = null;
                    errmsg = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.FtpFileWrong");
                    System.Windows.Forms.MessageBox.Show(errmsg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtFTP_File.Text = "";
                    return;
                }
                catch (FileNotFoundException e2) // 파일이 없을 때
                {
                    string errmsg = null;
                    errmsg = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.FtpFileNotExists");
                    System.Windows.Forms.MessageBox.Show(errmsg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtFTP_File.Text = "";
                    return;
                }

                string ip = "";
                string folder = "";

                int idx = 0;
                // Splits at the first '/': "host/a/b" gives ip "host" and folder "a/b". Without a
                // slash, the folder stays empty.
                idx = txtFTP_IP.Text.IndexOf("/");
                if (idx > -1)
                {
                    ip = txtFTP_IP.Text.Substring(0, idx);
                    folder = txtFTP_IP.Text.Substring(idx + 1);
                }
                else
                {
                    ip = txtFTP_IP.Text;
                }
                // The port is passed on as the raw text from the box.
                UtilFtp UtilFtpUpload = new UtilFtp(ip, txtFTP_ID.Text, txtFTP_PW.Password, txtFTP_Port.Text);
                UtilFtpUpload.ftpFolder = folder;
                UtilFtpUpload.objProgress = pgsFTP;
                UtilFtpUpload.usePassive = chkFTPPassive.IsChecked == true;

                DateTime dt = new DateTime();

                // Only the bare file name is sent. A true result is treated as "already on the
                // server".
                bool duple = UtilFtpUpload.GetFilesInfo(PowerInkWindow.getOnlyFileName(txtFTP_File.Text), ref dt);

                // Defaults to Yes, so a file that is not yet on the server uploads without a
                // prompt.
                System.Windows.Forms.DialogResult dr2 = System.Windows.Forms.DialogResult.Yes;
                if (duple)
                {
                    string dupmsg = null;
                    dupmsg = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.FtpFileDuplicate");
                    // Falls back to English when the localization key is missing.
                    if (dupmsg == null)
                    {
                        dupmsg = "The same file already exists on the server. Do you want to overwrite it?";
                    }
                    // Button2 (No) is the default, so pressing Enter never overwrites a server
                    // file.
                    dr2 = System.Windows.Forms.MessageBox.Show(dupmsg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                }

                if (dr2 == System.Windows.Forms.DialogResult.Yes)
                {
                    bool isswok = false;
                    isswok = UtilFtpUpload.Upload(txtFTP_File.Text);

                    // A failed upload that does not throw shows neither label.
                    if (isswok)
                    {
                        lblFtpMessage.Visibility = System.Windows.Visibility.Visible;
                        lblFtpCancel.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
                else
                {
                    lblFtpMessage.Visibility = System.Windows.Visibility.Collapsed;
                    lblFtpCancel.Visibility = System.Windows.Visibility.Collapsed;
                    pgsFTP.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            catch (System.Exception e1)
            {
                System.Windows.MessageBox.Show(e1.Message, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                // When the user has cancelled, the cancel handler has already re-enabled Upload,
                // disabled Cancel and shown the cancel label, so this block is skipped to keep
                // that state as it is.
                if (!UtilFtp.doCancel)
                {
                    btnFTP_UploadCancel.IsEnabled = false;
                    btnFTP_Upload.IsEnabled = true;
                    pgsFTP.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        void btnFtpUploadFileSearch_Click(object sender, RoutedEventArgs e)
        {
            lblFtpMessage.Visibility = System.Windows.Visibility.Hidden;
            lblFtpCancel.Visibility = System.Windows.Visibility.Hidden;

            OpenFileDialog openFileDlg = new OpenFileDialog();
            // The filter alternates description|pattern pairs, and each pair becomes one entry in
            // the file type list.
            openFileDlg.Filter = "Movie Files (*.wmv;*.avi;*.mpg;*.mp4;*.mov;*.asf;*.mp3;*.wma;*.wav;*.iwb)|*.wmv;*.avi;*.mpg;*.mov;*.mp4;*.asf;*.mp3;*.wma;*.wav;*.iwb|All Files (*.*)|*.*";
            
            openFileDlg.Title = "Select File for lecture upload";
            // A new dialog starts with RestoreDirectory false, so the data root is always the
            // starting folder.
            if (!openFileDlg.RestoreDirectory) openFileDlg.InitialDirectory = PowerInkConfig.DataRootPath;  // 미디어 파일 폴더...
            openFileDlg.RestoreDirectory = true;

            try
            {
                if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtFTP_File.Text = openFileDlg.FileName;
                }
                this.InvalidateVisual(); // 버튼 그림 다시그리기..
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("File Open Error : " + ex.Message, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        void btnFTP_UploadCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only sets the shared flag; the transfer checks it.
            UtilFtp.doCancel = true;
            btnFTP_Upload.IsEnabled = true;
            btnFTP_UploadCancel.IsEnabled = false;
            lblFtpCancel.Visibility = System.Windows.Visibility.Visible;
            lblFtpMessage.Visibility = System.Windows.Visibility.Collapsed;
        }

        void ftpIdPwdSave()
        {
            // Clearing the checkbox erases the stored ID.
            if (chkFTP_SaveID.IsChecked == true)
            {
                RegiHelperSrc.Instance.FtpSiteID = txtFTP_ID.Text;
            }
            else
            {
                RegiHelperSrc.Instance.FtpSiteID = "";
            }

            if (chkFTP_SavePW.IsChecked == true)
            {
                // An empty password box leaves the stored password as it was. After a failed
                // decrypt at load, this keeps the old encrypted value instead of overwriting it.
                if (!String.IsNullOrEmpty(txtFTP_PW.Password))
                {
                    try
                    {
                        RegiHelperSrc.Instance.FtpSitePassword = UtilCrypto.EncryptStringAES(txtFTP_PW.Password, Data.authCode);
                    }
                    catch (System.Exception e1)
                    {
                        // If encryption fails, nothing is stored, so the next load shows an empty
                        // password.
                        RegiHelperSrc.Instance.FtpSitePassword = "";
                    }
                }
            }
            else
            {
                RegiHelperSrc.Instance.FtpSitePassword = "";
            }
        }

        void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
        }

        void spinRealEraserSize_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            // Steps of 0.1, clamped to 0.6–1.2, starting from the stored ratio.
            double iValue = (double)RegiHelperSrc.Instance.RealEraserSizeRatio;
            if (e.Direction == SpinDirection.Increase)
            {
                iValue = iValue + 0.1;
                if (iValue > 1.2) iValue = 1.2;           // 최대 1.2
            }
            else
            {
                iValue = iValue - 0.1;
                if (iValue < 0.6) iValue = 0.6; // 최저 0.6
            }
            spinner.Content = iValue;
            RegiHelperSrc.Instance.RealEraserSizeRatio = iValue;
        }

        // InkCanvas
        void btnScreenBoardStrokeMoveGet_Click(object sender, RoutedEventArgs e)
        {
            // The canvases are filled from 6 down to 0, so new pages are added in that order.
            InkCanvas[] inkDraw = new InkCanvas[7];
            if (PowerInkWindow.Instance.isLoadCompleted)
            {
                inkDraw[0] = PowerInkWindow.Instance.screenBoard.getInkCanvas6();
                inkDraw[1] = PowerInkWindow.Instance.screenBoard.getInkCanvas5();
                inkDraw[2] = PowerInkWindow.Instance.screenBoard.getInkCanvas4();
                inkDraw[3] = PowerInkWindow.Instance.screenBoard.getInkCanvas3();
                inkDraw[4] = PowerInkWindow.Instance.screenBoard.getInkCanvas2();
                inkDraw[5] = PowerInkWindow.Instance.screenBoard.getInkCanvas1();
                inkDraw[6] = PowerInkWindow.Instance.screenBoard.getInkCanvas0();
            }
            string bgpath = "";

            // 현재 작성된 페이지를 먼저 반영하기 위해..
            PowerInkWindow.Instance.pageExplorer.SaveCanvas(PowerInkWindow.Instance.CurSli, PowerInkWindow.Instance.canvas);

            // 학생 모드로 강제이동..
            if (PowerInkWindow.Instance.CurrentWindowMode != PenTouchCommon.MYBOARD_MODE.WINDOW_SCREENBOARD)
            {
                PowerInkWindow.Instance.ToBeWindowMode = PenTouchCommon.MYBOARD_MODE.WINDOW_SCREENBOARD;
                PowerInkWindow.Instance.cmdbGotoMode_Executed(null, null);  // 학생모드 집중..
            }


            for (int k = 0; k < 7; k++)
            {
                // Empty canvases produce no page.
                if (inkDraw[k] != null && inkDraw[k].Strokes.Count > 0)
                {
                    PowerInkCanvas newInkCanvas = new PowerInkCanvas();
                    System.Windows.Media.Brush sbgbrush = inkDraw[k].Background;


                    newInkCanvas.Strokes = inkDraw[k].Strokes.Clone(); // Stroke 객체 자체를 복제해서 붙여 넣기..(잘라내기는 아님..)                           

                    // The new page becomes the current slide. The old selection is cleared before
                    // the new one is set, so only one holder stays selected.
                    PowerInkWindow.Instance.CurSli = PowerInkWindow.Instance.pageExplorer.AddNewCanvas(newInkCanvas);

                    if (PowerInkWindow.Instance.pageExplorer.getSelectedPageHolder() != null)
                    {
                        PowerInkWindow.Instance.pageExplorer.getSelectedPageHolder().IsSelected = false;
                    }

                    PowerInkWindow.Instance.pageExplorer.setSelectedPageHolder(PowerInkWindow.Instance.CurSli);
                    PowerInkWindow.Instance.pageExplorer.getSelectedPageHolder().IsSelected = true;


                    if (sbgbrush is ImageBrush)
                    {
                        bgpath = ((ImageBrush)sbgbrush).ImageSource.ToString().Replace("file:///", "").Replace("/", Utils.SEPA);
                        string pgFolder = PowerInkConfig.DataRootPath + Utils.SEPA + PowerInkWindow.Instance.pageExplorer.getPageDocuFileSubFolder();
                        // The background is copied into the page's own data subfolder. An empty
                        // result means the copy failed, and no background is attached.
                        bgpath = copyImageToDatafolder(bgpath, pgFolder);
                        if (bgpath != "")
                        {
                            PowerInkWindow.Instance.viewer_ImageAttachedEvent2(newInkCanvas, bgpath, 0, new System.Windows.Point(PowerInkWindow.SWidth(), PowerInkWindow.SHeight()), new System.Windows.Point(0, 0), new System.Windows.Point(0, 0),
                                new System.Windows.Point(1, 1), false, true, false, false, false);
                        }
                    }
                    // The page is flagged as modified before it is saved.
                    newInkCanvas.IsModified = true;
                    PowerInkWindow.Instance.pageExplorer.SaveCanvas(PowerInkWindow.Instance.CurSli, newInkCanvas);
                    PowerInkWindow.Instance.CopyDesign(PowerInkWindow.Instance.CurSli, false);

                    // Clearing runs only after the cloned strokes are saved. The new page keeps
                    // its copy while the screen board is emptied.
                    if (chkScreenBoardMoveGet.IsChecked == true)
                    {
                        // 기존 필기는 삭제해 버릴 수 있다.
                        smartClear(inkDraw[k].Strokes);
                    }
                }
            }
            // The canvas shows CurSli, as when a page is chosen in the navigator.
            PowerInkWindow.Instance.pageExplorer.InvokePageChanged(PowerInkWindow.Instance.CurSli);
            string str = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("WinConfig.Complete");
            this.btnScreenBoardStrokeMoveGet.Content = str;
        }
        void smartClear(System.Collections.IList p)
        {
            // Removing from last to first keeps each index valid as the list shrinks. An empty
            // list skips the loop.
            for (int i = p.Count - 1; i > -1; i--)
            {
                p.RemoveAt(i);
            }
        }

        string copyImageToDatafolder(string p, string dataFolder)
        {
            FileInfo imageFile = new FileInfo(p);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(dataFolder + Utils.SEPA + "img");
            // The name gets a twelve-digit timestamp to the second, e.g. "…_bg.png". File.Copy
            // does not overwrite, so copying the same image twice within one second throws. The
            // catch below then returns "".
            string newImagePath = dataFolder + Utils.SEPA + "img" + Utils.SEPA + DateTime.Now.ToString("yyMMddHHmmss") + "_" + imageFile.Name;
            try
            {
                File.Copy(p, newImagePath);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(e.StackTrace);
                newImagePath = "";
            }
            // Returns "" on any failure. Callers treat "" as "no image".
            return newImagePath;
        }
        void cbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            App.SetupLanguage(cbLanguage.SelectedIndex);
            // The education background is dropped and rebuilt so it picks up the newly chosen
            // language.
            PowerInkWindow.Instance.pEducationBG = null;
            EducationBG.doEducationBackgroundInit();

            if (leftMenu.SelectedItems.Count > 0)
            {
                // The title and both shadow copies are kept the same. The cast requires the menu
                // item content to be an AccessText.
                this.menuTitle.Text = ((AccessText)((ListBoxItem)leftMenu.SelectedItems[0]).Content).Text;
                this.menuTitle_shadow.Text = this.menuTitle.Text;
                this.menuTitle_shadow2.Text = this.menuTitle.Text;
            }

            // Thickness is a struct, so the copy must be changed and assigned back to Margin.
            Thickness thk2_1 = this.lblThick2_1.Margin;
            Thickness thk2_2 = this.lblThick2_2.Margin;

            // A label stretched to its MaxWidth sits at top 0; otherwise it is pushed down 4.
            if (lblThick2_1.Width == lblThick2_1.MaxWidth)
            {
                thk2_1.Top = 0;
                lblThick2_1.Margin = thk2_1;
            }
            else
            {
                thk2_1.Top = 4;
                lblThick2_1.Margin = thk2_1;
            }

            if (lblThick2_2.Width == lblThick2_2.MaxWidth)
            {
                thk2_2.Top = 0;
                lblThick2_2.Margin = thk2_2;
            }
            else
            {
                thk2_2.Top = 4;
                lblThick2_2.Margin = thk2_2;
            }
            // The EDU and ACE editions get the "■ " prefix with the custom-program text. All
            // others get the select-program text.
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClassEDU)
            {
                this.lblProgramSelect.Content = "■ " + (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.customprogram");
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PowerClassACE)
            {                
                this.lblProgramSelect.Content = "■ " + (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.customprogram");
            }
            else
            {
                this.lblProgramSelect.Content = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.selectprogram");
            }
        }

        void btnUserDefineLogo_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "PNG files|*.png";
            dlg.Multiselect = false;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only the path is stored. Cancelling leaves the current logo setting unchanged.
                RegiHelperSrc.Instance.UserDefineLogoPng = dlg.FileName;
            }
            this.InvalidateVisual(); // 버튼 그림 다시 그리기
        }

        void spnSizeCm_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            double iValue = RegiHelperSrc.Instance.spnSizeCm;
            if (e.Direction == SpinDirection.Increase)
            {
                iValue = iValue + 1;
                // The range is 2–60, in steps of 1.
                if (iValue > 60) iValue = 60;
            }
            else
            {
                iValue = iValue - 1;
                if (iValue < 2) iValue = 2;
            }
            spinner.Content = iValue;
            RegiHelperSrc.Instance.spnSizeCm = iValue;
        }
        //spnEboardSizeInch
        void spnEboardSizeInch_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            double iValue = RegiHelperSrc.Instance.spnEboardSizeInch;
            if (e.Direction == SpinDirection.Increase)
            {
                iValue = iValue + 1;
                // The range is 7–200, in steps of 1.
                if (iValue > 200) iValue = 200;
            }
            else
            {
                iValue = iValue - 1;
                if (iValue < 7) iValue = 7;
            }
            spinner.Content = iValue;
            RegiHelperSrc.Instance.spnEboardSizeInch = iValue;
        }
        //spnWriteingDataObjectify
        void spnWriteingDataObjectify_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            double iValue = RegiHelperSrc.Instance.spnWriteingDataObjectify;
            if (e.Direction == SpinDirection.Increase)
            {
                // Rounding to one decimal keeps 0.1 steps exact: 0.7 + 0.1 is 0.7999999999999999
                // before rounding and 0.8 after. The range is 0.5–2.
                iValue = Math.Round(iValue + 0.1, 1);
                if (iValue > 2) iValue = 2;
            }
            else
            {
                iValue = Math.Round(iValue - 0.1, 10);
                if (iValue < 0.5) iValue = 0.5;
            }
            spinner.Content = iValue;
            RegiHelperSrc.Instance.spnWriteingDataObjectify = iValue;
        }
        //spnWriteingObjectInitilize
        void spnWriteingObjectInitilize_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = (ButtonSpinner)sender;
            double iValue = RegiHelperSrc.Instance.spnWriteingObjectInitilize;
            if (e.Direction == SpinDirection.Increase)
            {
                // Whole steps, clamped to 0–4.
                iValue = Math.Round(iValue + 1, 1);
                if (iValue > 4) iValue = 4;
            }
            else
            {
                iValue = Math.Round(iValue - 1, 1);
                if (iValue < 0) iValue = 0;
            }
            spinner.Content = iValue;
            RegiHelperSrc.Instance.spnWriteingObjectInitilize = iValue;
        }

        void rdoLastBoardDataDrag_Checked(object sender, RoutedEventArgs e)
        {
            // Drag mode enables the object-initialization controls. The select handler below
            // disables them and swaps the two label sets back.
            tabitemGE2.Focus();
            this.lblSetTimer.Visibility = System.Windows.Visibility.Hidden;
            this.lblSetTimer2.Visibility = System.Windows.Visibility.Visible;
            this.lblWritingDataObjectified.Visibility = System.Windows.Visibility.Hidden;
            this.lblWritingDataObjectified2.Visibility = System.Windows.Visibility.Visible;
            this.lblObjectInitialization.IsEnabled = true;
            spnWriteingObjectInitilize.IsEnabled = true;
            labelsec2.IsEnabled = true;
            lblSelectedAreaSee.IsEnabled = true;
            lblSelectedAreaHide.IsEnabled = true;
        }

        void rdoLastBoardDataSelect_Checked(object sender, RoutedEventArgs e)
        {
            tabitemGE1.Focus();
            this.lblSetTimer.Visibility = System.Windows.Visibility.Visible;
            this.lblSetTimer2.Visibility = System.Windows.Visibility.Hidden;
            this.lblWritingDataObjectified.Visibility = System.Windows.Visibility.Visible;
            this.lblWritingDataObjectified2.Visibility = System.Windows.Visibility.Hidden;
            this.lblObjectInitialization.IsEnabled = false;
            spnWriteingObjectInitilize.IsEnabled = false;
            labelsec2.IsEnabled = false;
            lblSelectedAreaSee.IsEnabled = false;
            lblSelectedAreaHide.IsEnabled = false;
        }

        void btnUpdateCheck_Click(object sender, RoutedEventArgs e)
        {
            btnUpdateCheck.IsEnabled = false;
            // Runs once per press. The visibility, mode and counter reset happen only on the first
            // press, while the run row is still hidden.
            RegiHelperSrc.Instance.LastError = false;
            if (RegiHelperSrc.Instance.UpdateRunVisible != System.Windows.Visibility.Visible)
            {
                RegiHelperSrc.Instance.UpdateRunVisible = System.Windows.Visibility.Visible;
                Cmd.CmdCheckMode = false;
                RegiHelperSrc.Instance.cnt_changed_of_UpdateRunColorBrush = 0;
            }

            System.Windows.Media.Brush initcolor = btnUpdateCheck.Background;
            btnUpdateCheck.Background = System.Windows.Media.Brushes.WhiteSmoke;
            try
            {
                lblUpdateCheckNeeded.Visibility = System.Windows.Visibility.Collapsed;
                lblUpdateCheckOk.Visibility = System.Windows.Visibility.Collapsed;
                lblUpdateConnecting.Visibility = System.Windows.Visibility.Visible;
                lblUpdateConnectFail.Visibility = System.Windows.Visibility.Collapsed;
                // DoEvents lets the "connecting" label paint before the version lookup runs on
                // this thread.
                System.Windows.Forms.Application.DoEvents();

                lblLatestVerValue.Content = RegiHelperSrc.Instance.UpdateLatestVersion;
                System.Windows.Forms.Application.DoEvents();

                btnUpdateCheck.IsEnabled = true;

                // LastError is cleared at the start and checked only after UpdateLatestVersion has
                // been read. So only a failure during that read is shown as a connection failure.
                if (RegiHelperSrc.Instance.LastError)
                { // 오류가 있을 때 표시할 라벨들..
                    lblUpdateCheckNeeded.Visibility = System.Windows.Visibility.Collapsed;
                    lblUpdateCheckOk.Visibility = System.Windows.Visibility.Collapsed;
                    lblUpdateConnecting.Visibility = System.Windows.Visibility.Collapsed;
                    lblUpdateConnectFail.Visibility = System.Windows.Visibility.Visible;
                    lblLatestVerValue.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    lblUpdateConnecting.Visibility = System.Windows.Visibility.Collapsed;
                    lblUpdateConnectFail.Visibility = System.Windows.Visibility.Collapsed;
                    RegiHelperSrc.Instance.notifyProperty("UpdateIsLatestVer");
                    RegiHelperSrc.Instance.notifyProperty("UpdateLatestVersion");
                    lblLatestVerValue.Visibility = System.Windows.Visibility.Visible;
                }

                // This reads the "update needed" label only after the notifications above, which
                // can change its visibility. It checks the run option only when an update is shown
                // as needed.
                if (chkUpdateRun.IsChecked == false && lblUpdateCheckNeeded.IsVisible)
                {
                    chkUpdateRun.IsChecked = true;
                }
            }
            finally
            {
                // The original background comes back even if the lookup throws.
                btnUpdateCheck.Background = initcolor;
            }
        }

        void btnMailMovUploadFileSearch1_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "Movie Files (*.wmv;*.avi;*.mpg;*.mp4;*.mov;*.asf;*.mp3;*.wma;*.wav)|*.wmv;*.avi;*.mpg;*.mov;*.mp4;*.asf;*.mp3;*.wma;*.wav|All Files (*.*)|*.*";
            openFileDlg.Title = "Select File for lecture upload";
            openFileDlg.RestoreDirectory = true;

            try
            {
                if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtMailMov_File1.Text = openFileDlg.FileName;
                }
                else
                {
                    // Unlike the FTP search, cancelling here clears the chosen file.
                    txtMailMov_File1.Text = "";
                }
                this.InvalidateVisual(); // 버튼 그림 다시그리기..
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("File Open Error : " + ex.Message, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        void btnMailMovUploadFileSearch2_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "Movie Files (*.wmv;*.avi;*.mpg;*.mp4;*.mov;*.asf;*.mp3;*.wma;*.wav)|*.wmv;*.avi;*.mpg;*.mov;*.mp4;*.asf;*.mp3;*.wma;*.wav|All Files (*.*)|*.*";
            openFileDlg.Title = "Select File for lecture upload";
            openFileDlg.RestoreDirectory = true;

            try
            {
                if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtMailMov_File2.Text = openFileDlg.FileName;
                }
                else
                {
                    // Cancelling clears the chosen file, as in the first search handler.
                    txtMailMov_File2.Text = "";
                }
                this.InvalidateVisual(); // 버튼 그림 다시그리기..
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("File Open Error : " + ex.Message, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

    }
}
