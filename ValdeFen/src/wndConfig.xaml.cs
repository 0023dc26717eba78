using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Interop;
using PenTouchCommon;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyCtrlLib;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using Point = System.Windows.Point;
using System.Windows.Controls.Primitives;

namespace ValdeFen
{
    /// <summary>
    /// wndConfig.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndConfig : Window {
        private string serial_list = "";

        public wndConfig() {
            InitializeComponent();

            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PptMode) {
                ckPaletteFloat.Visibility = Visibility.Collapsed;
                grdCtrlAltFGH.Visibility = Visibility.Collapsed;
                lblProgramSelect.Content = "■ " + Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.customprogram");

                grdPen2013LogoGroup.Visibility = Visibility.Visible;
                chkIsMainMenuAutoHideA03.Visibility = Visibility.Collapsed;
                spPPTEnv.Visibility = Visibility.Visible;
                ckPtPageSave1.IsEnabled = true;
            } else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PptMode_Neo) {
                ckPaletteFloat.Visibility = Visibility.Collapsed;
                grdCtrlAltFGH.Visibility = Visibility.Collapsed;
                lblProgramSelect.Content = "■ " + Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.customprogram");

                grdPen2013LogoGroup.Visibility = Visibility.Visible;
                chkIsMainMenuAutoHide.Visibility = Visibility.Collapsed;
                chkIsMainMenuAutoHideA03.Visibility = Visibility.Collapsed;

                // The size label and the logo preview must match. This edition uses 205x30, while
                // the BoardMate, Zenith and Presentation branch uses 149x22.
                LblUserDefineLogoSize.Content = "(205*30/PNG)";
                imgLogo.Width = 205;
                imgLogo.Height= 30;
                spPPTEnv.Visibility = Visibility.Visible;
                ckPtPageSave1.IsEnabled = true;
            } else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.DocMode) {
                ckBackgroundImageEffect.Visibility = Visibility.Collapsed;
                spPPTEnv.Visibility = Visibility.Collapsed;
                ckPtPageSave1.IsEnabled = false;
                grdToolbarWingSetting.Visibility = Visibility.Collapsed;
                ckUsingAlwaysTray.Visibility = Visibility.Collapsed;
                chkIsMainMenuAutoHideA03.Visibility = Visibility.Collapsed;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.BoardMateMode || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ZenithMode || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PresentationMode)
            {
                ckPaletteFloat.Visibility = Visibility.Collapsed;
                grdCtrlAltFGH.Visibility = Visibility.Collapsed;
                lblProgramSelect.Content = "■ " + Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.customprogram");

                grdPen2013LogoGroup.Visibility = Visibility.Visible;
                spPPTEnv.Visibility = Visibility.Visible;
                ckPtPageSave1.IsEnabled = true;
                LblUserDefineLogoSize.Content = "(149x22/PNG)";
                imgLogo.Width = 149;
                imgLogo.Height = 22;
                chkIsMainMenuAutoHideA03.Visibility = Visibility.Collapsed;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.UClassAgentMode)//user class agnet mode
            {
                ckPaletteFloat.Visibility = Visibility.Collapsed;
                grdCtrlAltFGH.Visibility = Visibility.Collapsed;
                lblProgramSelect.Content = "■ " + Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.customprogram");

                grdPen2013LogoGroup.Visibility = Visibility.Collapsed;
                spPPTEnv.Visibility = Visibility.Visible;
                ckPtPageSave1.IsEnabled = true;
                chkIsMainMenuAutoHideA03.Visibility = Visibility.Visible;
                chkIsMainMenuAutoHide.Visibility = Visibility.Collapsed;
                lblA03SoftkeySize.Visibility = Visibility.Visible;
                // The auto-start option appears only while the rdoUCMainMenu item is visible in
                // the A03 menu.
                if (PowerInkWindow.Instance.mainCenterA03.GetIsVisible("rdoUCMainMenu"))
                {
                    ckPowerOfficeMangerAutoStart.Visibility = Visibility.Visible;
                }
                // Replace removes every ".exe" in the name, case-sensitively, so an upper-case
                // extension stays.
                lblMHName.Content = RegHelperCom.Instance.getUClassAgentExeName().Replace(".exe", "");
            }
            else
            {
                lblProgramSelect.Content = Localization.LocalizationManager.LocalizationProvider.GetValue("wndConfig.selectprogram");
                grdPen2013LogoGroup.Visibility = Visibility.Collapsed;
                ListItemGesture.Visibility = Visibility.Collapsed;
                spPPTEnv.Visibility = Visibility.Visible;
                ckPtPageSave1.IsEnabled = true;
                chkIsMainMenuAutoHideA03.Visibility = Visibility.Collapsed;
            }
            // This block runs after every edition branch above and decides the final visibility of
            // both auto-hide checkboxes. Whatever those branches set for chkIsMainMenuAutoHide and
            // chkIsMainMenuAutoHideA03 is overwritten here.
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.UClassAgentMode)
            {
                chkIsMainMenuAutoHideA03.Visibility = Visibility.Visible;
                chkIsMainMenuAutoHide.Visibility = Visibility.Collapsed;
            }
            else{
                chkIsMainMenuAutoHideA03.Visibility = Visibility.Collapsed;
                chkIsMainMenuAutoHide.Visibility = Visibility.Visible;
            }
            // The PPT method panel appears only for editions that allow PowerPPT and only when
            // PowerPPT.exe sits in the app root. Zenith, Presentation and UClassAgent never show
            // it.
            string pptExeName = System.IO.Path.Combine(RegiHelperSrc.Instance.AppRootPath, "PowerPPT.exe");
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ZenithMode || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PresentationMode || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.UClassAgentMode)
            {
                spPPTMethod.Visibility = Visibility.Collapsed;
            }
            else if (PowerInkWindow.IsAllowPowerPPTUseProduct() && File.Exists(pptExeName))
            {
                spPPTMethod.Visibility = Visibility.Visible;
            }
            else
            {
                spPPTMethod.Visibility = Visibility.Collapsed;
            }

            // isBadLoaded is set only when not authorised and the machine check fails. An
            // authorised run skips the check entirely.
            if (!Data.bAuth)
            {
                if (!InitMachinGuidCheck())
                {
                    isBadLoaded = true;
                }
            }
            PPTMethodProcess();

            InitScreenBoardImg();
            if (RegiHelperSrc.updateSiteInfo.HasValue && RegiHelperSrc.updateSiteInfo.Value.isUse)//업데이트 가능
            {
                itmUpdate.Visibility = Visibility.Visible;
                lblUpdateConnecting.Visibility = Visibility.Hidden;
                lblUpdateConnectFail.Visibility = Visibility.Hidden;
            }
            else
            {
                itmUpdate.Visibility = Visibility.Hidden;
            }
            // Reading updateSiteInfo.Value here is guarded by the visibility test: itmUpdate is
            // only Visible when updateSiteInfo has a value, and && stops before .Value otherwise.
            // Keep that test first if this condition changes.
            if (itmUpdate.Visibility == Visibility.Visible && RegiHelperSrc.updateSiteInfo.Value.firstUpdate == true && PenTouchCommon.Cmd.CmdNoUpdate == false)
            {
                itmUpdate.IsEnabled = false;
            }
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PresentationMode || RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.UClassAgentMode)
            {
                stpDynamicColor.Visibility = Visibility.Visible;
                // The colour list follows the stored dynamic colour mode when the window opens.
                if (RegHelperCom.Instance.DynamicColorMode == true)
                {
                    stpDynamicColors.Visibility = Visibility.Visible;
                }
                else
                {
                    stpDynamicColors.Visibility = Visibility.Collapsed;
                }
                
            }
            else
            {
                stpDynamicColor.Visibility = Visibility.Collapsed;
            }
            this.InvalidateVisual();


            int ListCount = leftMenu.Items.Count;
            System.Windows.Media.SolidColorBrush newpenBrush = new System.Windows.Media.SolidColorBrush();
            System.Windows.Media.SolidColorBrush newpenBrush2 = new System.Windows.Media.SolidColorBrush();   
            newpenBrush.Color = System.Windows.Media.Color.FromRgb(248, 248, 248);
            newpenBrush2.Color = System.Windows.Media.Color.FromRgb(224, 224, 224);


            // This must run before the striping loop below. The loop counts only visible rows, so
            // rows hidden after it would leave two neighbours with the same colour.
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.DocMode)
            {
                lbiOptimizePen.Visibility = Visibility.Collapsed;
                lbiPathSetting.Visibility = Visibility.Collapsed;
                ListItemFTP.Visibility = Visibility.Collapsed;
                ckPaletteFloat.Visibility = Visibility.Collapsed;
                lblPaletteClass.Visibility = Visibility.Visible;
                lblPaletteAce.Visibility = Visibility.Collapsed;
                grdVT1.Visibility = Visibility.Collapsed;
                grdVT2.Visibility = Visibility.Collapsed;
                grdMultiSetting.Visibility = Visibility.Collapsed;
                rectRectMultiSetting.Visibility = Visibility.Collapsed;
                sp4LiteBasic.Visibility = Visibility.Visible;
            }
            else
            {
                sp4LiteBasic.Visibility = Visibility.Collapsed;
            }

            // j counts visible rows only, so collapsed rows are skipped without breaking the
            // pattern. With rows A visible, B collapsed and C visible, A gets 248 grey and C gets
            // 224 grey.
            int j = 0;
            for (int i = 0; i < ListCount; i++) {
                // Every leftMenu item must be a ListBoxItem, or this cast throws.
                ListBoxItem abc = (ListBoxItem)leftMenu.Items[i];                
                if (abc.Visibility == Visibility.Visible) {
                    if(j++ % 2 == 0){
                        abc.Background = newpenBrush;
                    } else {
                        abc.Background = newpenBrush2;
                    }                    
                }
            }
            // MailSavedSettingAuto is skipped only when the auth code is exactly one character
            // long. A null authCode throws here.
            if (Data.authCode.Length != 1) {
                MailSavedSettingAuto();
            }            
            SolidOtherNoteTabItem.Visibility = Visibility.Collapsed;
            ZenithTabItem.Visibility = Visibility.Collapsed;
            // On a non-primary screen the tray option stays visible but disabled, and the
            // always-tray option is hidden.
            if (PowerInkWindow.isPrimaryScreen == false)
            {
                ckUsingTray.IsEnabled = false;
                ckUsingAlwaysTray.Visibility = Visibility.Collapsed;
            }
            RegiHelperSrc.Instance.doNofityRunAsAdmin("RunAsAdmin");
            // Both values are compared as strings, which orders them like dates only while both
            // use the same fixed-width digit form. A null schedule date compares lower than any
            // string, so it also hides the labels.
            if (string.Compare(RegiHelperSrc.Instance.UpdateScheduleDate, Utils.nowYYYYMMDD()) < 0)
            {
                UpdateReserveDate.Visibility = Visibility.Hidden;
                DateOfWillbeUpdated.Visibility = Visibility.Hidden;
            }

            //packet을 받지 못하는 경우 다시 Call 하여 Setting (오염펜선 -> 검은펜선으로)
            if (PowerInkWindow.Instance.HWND == IntPtr.Zero)
            {
                PowerInkWindow.Instance.HWND = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                CNativeWIN32.SetForegroundWindow(PowerInkWindow.Instance.HWND);
            }

            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ZenithMode)
            {
                ckRunAsAdmin.Visibility = Visibility.Collapsed;
                ckUsingTray.Visibility = Visibility.Collapsed;
                ckUsingAlwaysTray.Visibility = Visibility.Collapsed;
                ckTopMost.Visibility = Visibility.Collapsed;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.UClassAgentMode)
            {
                // In UClassAgent the option is hidden once the process already runs as
                // administrator.
                if (App.IsAdministrator())
                {
                    ckRunAsAdmin.Visibility = Visibility.Collapsed;
                }
            }
            // This check comes after the edition rules, so it hides the admin option whatever was
            // decided above.
            if (App.ByNotAdminRights() == true)
            {
                ckRunAsAdmin.Visibility = Visibility.Collapsed;
            }else if (RegiHelperSrc.Instance.OemProductTitle == "PowerConference")
            {
                if (ckRunAsAdmin.IsChecked == false)
                {
                    ckRunAsAdmin.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ckRunAsAdmin.IsChecked = false;
                }
            }
            // The palm eraser slider allows 20 to 60.
            sldPalmEraser.Maximum = 60;
            sldPalmEraser.Minimum = 20;

            //check for tester
            if (Data.bAuth)
            {
                doTextStylusDownEventAdd(dockFlow);
            }

            // Authorised runs get the stylus handlers and lose the get-code button.
            if (Data.bAuth)
            {
                btnGetCode.Visibility = Visibility.Collapsed;
            }

            string ppExe = PowerInkConfig.AppRootPath + Utils.SEPA + "PowerRecorder" + Utils.SEPA + "PowerRecorder.exe";
            // Recording parameters appear only when PowerRecorder.exe exists under the app root
            // and the system is Windows 7 or later.
            if (File.Exists(ppExe) && CNativeWIN32.isWindows7over)
            {
                stpRecParams.Visibility = Visibility.Visible;
            }
            else
            {
                stpRecParams.Visibility = Visibility.Collapsed;
            }

            //Windows8 이후 버전 지원중단
            if (CNativeWIN32.isWindows8)
            {
                ckUseCaptureTypeWindows8.Visibility = Visibility.Collapsed;
            }


            if (s1.Length == 0)
            {
                s1 = PenTouchCommon.Utils.getVolumnSerial();
                s2 = PenTouchCommon.Utils.getIpconifgAll();
            }

            // The COM port panel is always hidden, whatever the edition.
            stpComPort.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Walks the panel tree recursively and attaches the stylus handler to every named TextBox
        /// and PasswordBox. Unnamed boxes are skipped. Each call adds the handler again, so it must
        /// run only once per window.
        /// </summary>
        private void doTextStylusDownEventAdd(Panel pnl)
        {
            // A ScrollViewer or TabItem whose content is not a Panel passes null down, and this
            // check stops the recursion there.
            if (pnl != null)
                foreach (UIElement ctrl in pnl.Children)
                {
                    if (ctrl is Panel)
                    {
                        doTextStylusDownEventAdd(ctrl as Panel);
                    }
                    else if (ctrl is ScrollViewer)
                    {
                        if (((ScrollViewer)ctrl).Content is Panel)
                            doTextStylusDownEventAdd(((ScrollViewer)ctrl).Content as Panel);
                    }
                    else if (ctrl is Popup)
                    {
                        if (((Popup)ctrl).Child is Panel)
                            doTextStylusDownEventAdd(((Popup)ctrl).Child as Panel);
                    }
                    else if (ctrl is UserControl)
                    {
                        if (((UserControl)ctrl).Content is Grid)
                            doTextStylusDownEventAdd(((UserControl)ctrl).Content as Grid);
                    }
                    else if (ctrl is Expander)
                    {
                        if (((Expander)ctrl).Content is Grid)
                            doTextStylusDownEventAdd(((Expander)ctrl).Content as Grid);
                    }
                    else if (ctrl is GroupBox)
                    {
                        if (((GroupBox)ctrl).Content is Panel)
                            doTextStylusDownEventAdd(((GroupBox)ctrl).Content as Panel);
                    }
                    else if (ctrl is TabControl)
                    {
                        // Every item of a visited TabControl must be a TabItem, or this cast
                        // throws.
                        foreach (var item in ((TabControl)ctrl).Items)
                        {
                            if (((TabItem)item).Content is ScrollViewer)
                            {
                                var scroller = ((TabItem)item).Content as ScrollViewer;
                                var panel = scroller.Content as Panel;

                                doTextStylusDownEventAdd(panel);
                            }
                            else if (((TabItem)item).Content is Panel)
                            {
                                var panel = ((TabItem)item).Content as Panel;
                                doTextStylusDownEventAdd(panel);
                            }
                        }
                    }
                    else if (ctrl is TextBox)
                    {
                        TextBox tbx = ctrl as TextBox;
                        if (string.IsNullOrEmpty(tbx.Name) == false)
                            tbx.StylusButtonUp += new StylusButtonEventHandler(txtAnything_StylusButtonDown);
                    }
                    else if (ctrl is PasswordBox)
                    {
                        PasswordBox pass = ctrl as PasswordBox;
                        if (string.IsNullOrEmpty(pass.Name) == false)
                            pass.StylusButtonUp += new StylusButtonEventHandler(txtAnything_StylusButtonDown);
                    }
                }
        }

        /// <summary>
        /// Linear step from fromColor to toColor. For example, 248 to 224 with idx 1 and cnt 4
        /// gives (-24*1)/4 + 248 = 242. Integer division truncates toward zero, and a cnt of 0
        /// throws DivideByZeroException.
        /// </summary>
        private byte functionColor(byte fromColor, byte toColor, int idx, int cnt)
        {
            return (byte)((((toColor - fromColor) * idx) / cnt) + fromColor);
        }

        private void leftMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.DataContext = leftMenu.SelectedItem;
            // The right tab index mirrors the left menu index, so both lists must keep the same
            // order and item count, hidden rows included.
            rightMenu.SelectedIndex = leftMenu.SelectedIndex;
            // This assumes an item was just added to the selection and that its content is an
            // AccessText. An empty AddedItems or other content throws here.
            menuTitle.Text = ((AccessText)((ListBoxItem)e.AddedItems[0]).Content).Text;
            menuTitle_shadow.Text = menuTitle.Text;
            menuTitle_shadow2.Text = menuTitle.Text;

          
            // Only the Ppt and PptMode_Neo editions pick the gesture sub-tab. Other editions keep
            // whatever index the tab already had.
            if (rightMenu.Items[rightMenu.SelectedIndex] == TabItemGesture)
            {
                if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PptMode)
                {
                    if (RegiHelperSrc.Instance.IsUseStrokeObjectMoveGesture)
                    {
                        // The Drag tab (index 1) opens only when object-move gestures are on and
                        // the last gesture stored is exactly "Drag", compared case-sensitively.
                        // Otherwise the first tab opens.
                        if (RegiHelperSrc.Instance.RGLatestBoardDataGesture == "Drag")
                        {
                            tabcGesture.SelectedIndex = 1;
                        }
                        else
                        {
                            tabcGesture.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        tabcGesture.SelectedIndex = 0;
                    }
                }
                else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PptMode_Neo)
                {
                    if (RegiHelperSrc.Instance.IsUseStrokeObjectMoveGesture)
                    {
                        if (RegiHelperSrc.Instance.RGLatestBoardDataGesture == "Drag")
                        {
                            tabcGesture.SelectedIndex = 1;
                        }
                        else
                        {
                            tabcGesture.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        tabcGesture.SelectedIndex = 0;
                    }
                }
            }


        }
        /// <summary>
        /// The menu size ratio moves in 0.1 steps and is clamped to 0.3..1.5. For example, 1.45
        /// increased gives 1.55, which is clamped to 1.5. Because 0.1 is not exact in binary,
        /// repeated steps can drift slightly from round values.
        /// </summary>
        private void btnPaltSize_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e)
        {
#pragma warning disable 168
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
#pragma warning restore 168
            double menuSizeRatio = 0;
            // The DocMode edition keeps its own ratio in MenuSizeRatio_Lite. Every other edition
            // shares MenuSizeRatio, so the read and the write below must pick the same field.
            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.DocMode)
            {
                menuSizeRatio = RegiHelperSrc.Instance.MenuSizeRatio_Lite;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.BoardMateMode ||
                RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ZenithMode ||
                RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PresentationMode ||
                RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.UClassAgentMode)
            {
                menuSizeRatio = RegiHelperSrc.Instance.MenuSizeRatio;
            }
            else
            {
                menuSizeRatio = RegiHelperSrc.Instance.MenuSizeRatio;
            }
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase)
            {
                menuSizeRatio += 0.1;
                if (menuSizeRatio > 1.5)
                {
                    menuSizeRatio = 1.5;
                }
            }
            else
            {
                menuSizeRatio -= 0.1;
                if (menuSizeRatio < 0.3)
                {
                    menuSizeRatio = 0.3;
                }
            }

            if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.DocMode)
            {
                RegiHelperSrc.Instance.MenuSizeRatio_Lite = menuSizeRatio;
            }
            else if (RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.BoardMateMode ||
                RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.ZenithMode ||
                RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.PresentationMode ||
                RegiHelperSrc.ProductMode == RegHelperCom.enumProductMode.UClassAgentMode)
            {
                RegiHelperSrc.Instance.MenuSizeRatio = menuSizeRatio;
            }
            else
            {
                RegiHelperSrc.Instance.MenuSizeRatio = menuSizeRatio;
            }
        }


        /// <summary>
        /// The monitor count stays between 1 and 5. The spinner shows the value that is stored.
        /// </summary>
        private void btnMonitorCnt_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                value++;
                if (value > 5) {
                    value = 5;
                }
            }
            else {
                value--;
                if (value < 1) {
                    value = 1;
                }
            }
            btnSpin.Content = value;
            RegiHelperSrc.Instance.MonitorCount = value;
        }

        /// <summary>
        /// Width orientation is stored as 1.
        /// </summary>
        private void rdoLandscapeWidth_Click(object sender, RoutedEventArgs e) {
            RegiHelperSrc.Instance.IsLandscape = 1;
        }

        /// <summary>
        /// Height orientation is stored as 0.
        /// </summary>
        private void rdoLandscapeHeight_Click(object sender, RoutedEventArgs e) {
            RegiHelperSrc.Instance.IsLandscape = 0;
        }

        /// <summary>
        /// The language is applied first. The stored education background is then dropped and
        /// initialised again afterwards.
        /// </summary>
        private void btnLanguage_Click(object sender, RoutedEventArgs e) {
            App.SetupLanguage(cbLanguage.SelectedIndex);
            PowerInkWindow.Instance.pEducationBG = null;
            EducationBG.doEducationBackgroundInit();
        }



        /// <summary>
        /// Pen widths 1 to 6 must strictly increase. A button turns red when its width is not
        /// larger than the previous one, so widths 3, 5, 5 mark button 3. Width 1 is also marked
        /// above 94, because it needs room below the 99 cap for the widths after it.
        /// </summary>
        private void checkSpinThickness() {
            int thk1 = Convert.ToInt32(btnSpin1.Content);
            int thk2 = Convert.ToInt32(btnSpin2.Content);
            int thk3 = Convert.ToInt32(btnSpin3.Content);
            int thk4 = Convert.ToInt32(btnSpin4.Content);
            int thk5 = Convert.ToInt32(btnSpin5.Content);
            int thk6 = Convert.ToInt32(btnSpin6.Content);
            if (thk1 > 94) {
                btnSpin1.Background = Brushes.Red;
            } else {
                btnSpin1.Background = Brushes.White;
            }

            if (thk2 <= thk1) {
                btnSpin2.Background = Brushes.Red;
            } else {
                btnSpin2.Background = Brushes.White;
            }

            if (thk3 <= thk2) {
                btnSpin3.Background = Brushes.Red;
            } else {
                btnSpin3.Background = Brushes.White;
            }

            if (thk4 <= thk3) {
                btnSpin4.Background = Brushes.Red;
            } else {
                btnSpin4.Background = Brushes.White;
            }

            if (thk5 <= thk4) {
                btnSpin5.Background = Brushes.Red;
            } else {
                btnSpin5.Background = Brushes.White;
            }

            if (thk6 <= thk5) {
                btnSpin6.Background = Brushes.Red;
            } else {
                btnSpin6.Background = Brushes.White;
            }


        }

        private void btnSpin1_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            // Content must hold a boxed int, or this unboxing cast throws. The same applies to the
            // other spinners.
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                if (value >= 99) {
                    value = 99;
                } else {
                    value++;
                }
            }
            else {
                // Stepping down from 1 gives 0, which is pushed back to 1, so the range stays 1 to
                // 99.
                value--;
                if (value < 1) {
                    value++;
                }
            }

            // The width is stored before it is checked, so an out-of-order value is still saved
            // and only shown in red.
            btnSpin.Content = value;
            RegiHelperSrc.Instance.PenWidth1 = value;
            checkSpinThickness();
        }

        private void btnSpin2_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                if (value >= 99) {
                    value = 99;
                } else {
                    value++;
                }
            }
            else {
                value--;
                if (value < 1) {
                    value++;
                }
            }

            btnSpin.Content = value;
            RegiHelperSrc.Instance.PenWidth2 = value;
            checkSpinThickness();
        }

        private void btnSpin3_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                if (value >= 99) {
                    value = 99;
                } else {
                    value++;
                }
            }
            else {
                value--;
                if (value < 1) {
                    value++;
                }
            }

            btnSpin.Content = value;
            RegiHelperSrc.Instance.PenWidth3 = value;
            checkSpinThickness();
        }

        private void btnSpin4_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                if (value >= 99) {
                    value = 99;
                } else {
                    value++;
                }
            }
            else {
                value--;
                if (value < 1) {
                    value++;
                }
            }

            btnSpin.Content = value;
            RegiHelperSrc.Instance.PenWidth4 = value;
            checkSpinThickness();
        }

        private void btnSpin5_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                if (value >= 99) {
                    value = 99;
                } else {
                    value++;
                }
            }
            else {
                value--;
                if (value < 1) {
                    value++;
                }
            }

            btnSpin.Content = value;
            RegiHelperSrc.Instance.PenWidth5 = value;
            checkSpinThickness();
        }

        private void btnSpin6_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                if (value >= 99) {
                    value = 99;
                } else {
                    value++;
                }
            }
            else {
                value--;
                if (value < 1) {
                    value++;
                }
            }

            btnSpin.Content = value;
            RegiHelperSrc.Instance.PenWidth6 = value;
            checkSpinThickness();
        }

        /// <summary>
        /// The special widths range from 1 to 30 and take no part in the ordering check.
        /// </summary>
        private void btnSpinS_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                if (value >= 30) {
                    value = 30;
                } else {
                    value++;
                }
            }
            else {
                value--;
                if (value < 1) {
                    value++;
                }
            }

            btnSpin.Content = value;
            RegiHelperSrc.Instance.PenWidthS = value;
        }

        private void btnSpinV_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int value = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                if (value >= 30) {
                    value = 30;
                } else {
                    value++;
                }
            }
            else {
                value--;
                if (value < 1) {
                    value++;
                }
            }

            btnSpin.Content = value;
            RegiHelperSrc.Instance.PenWidthV = value;
        }

#region -- Point Line Size
        private void btnPointLineSize_Spin(object sender, Microsoft.Windows.Controls.SpinEventArgs e) {
            Microsoft.Windows.Controls.ButtonSpinner btnSpin = (Microsoft.Windows.Controls.ButtonSpinner)sender;
            int intValue = (int)btnSpin.Content;
            if (e.Direction == Microsoft.Windows.Controls.SpinDirection.Increase) {
                // A value below N100 jumps straight to N100 on increase. A value at or above
                // MAX_NOTICE_LINE_1800 is held there. Anything else moves up one N100 step.
                if (intValue < N100) {
                    intValue = N100;
                } else if (intValue >= MAX_NOTICE_LINE_1800) {
                    intValue = MAX_NOTICE_LINE_1800;
                } else {
                    intValue = intValue + N100;
                }
            }
            else {
                // On decrease the floor is N100, so the size never reaches zero.
                intValue = intValue - N100;
                if (intValue < N100) {
                    intValue = N100;
                }
            }
            btnSpin.Content = intValue;          
            RegiHelperSrc.Instance.PointLineSize = intValue;            
        }
#endregion
    }
}
