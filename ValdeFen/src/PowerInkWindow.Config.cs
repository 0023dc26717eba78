using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using PenTouchCommon;

namespace ValdeFen
{
    /// <summary>
    /// The settings part of the main window: opens the settings and registration window
    /// wndConfig at the start while the program is not registered and from the settings commands,
    /// and holds the main-window members the settings window uses.
    /// </summary>
    public partial class PowerInkWindow
    {
        /// <summary>The main window's handle, once it has one.</summary>
        public IntPtr HWND;
        /// <summary>The education background; rebuilt by EducationBG.doEducationBackgroundInit.</summary>
        public EducationBG pEducationBG;
        /// <summary>1: PowerPoint by remote control (M1), 2: by the slide show (M2), 0: not set.</summary>
        public static int PowerPointPPTMethod;
        /// <summary>The 10-minute slot (yyyyMMddHHm) of the last usage record written.</summary>
        private long usedTimeSlot;

        partial void InitConfig()
        {
            App.SetupLanguage(RegiHelperSrc.LanguageIndex);
            // The usage file the settings' usage report reads: one record a 10-minute slot of use.
            Data.USEDTIMEDB = PowerInkConfig.DataRootPath + Utils.SEPA + "UsedTime.db";
            RecordUsedTime();
            DispatcherTimer usedTimeTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            usedTimeTimer.Tick += (s, e) => RecordUsedTime();
            usedTimeTimer.Start();
            SourceInitialized += (s, e) => HWND = new WindowInteropHelper(this).Handle;
            CommandBindings.Add(new CommandBinding(Commands.ShowConfigWindowCmd, (s, e) => ShowConfigWindow()));
            CommandBindings.Add(new CommandBinding(Commands.wndConfigCmd, (s, e) => ShowConfigWindow()));

            LoadAuthInfo();
            // Not registered: the registration window comes first; its Cancel, Help and Close end
            // the program while Data.bAuth stays false.
            ContentRendered += (s, e) =>
            {
                if (!Data.bAuth)
                    ShowConfigWindow();
            };
        }

        /// <summary>
        /// Shows the settings window as a dialog. Unregistered, it opens on the registration page,
        /// with the serial of the command line (/ser:) filled in and, with /serauto, registered.
        /// </summary>
        public void ShowConfigWindow()
        {
            wndConfig wnd = new wndConfig();
            wnd.Owner = this;
            if (!Data.bAuth)
            {
                wnd.Loaded += (s, e) =>
                {
                    wnd.leftMenu.SelectedItem = wnd.ListItemAuth;
                    wnd.setInputSerial(Cmd.CmdSer);
                    if (Cmd.CmdSerAutoClick && Cmd.CmdSer.Length > 0)
                        wnd.btnGetCode_Click(wnd.btnGetCode, new RoutedEventArgs());
                };
            }
            wnd.ShowDialog();
        }

        /// <summary>
        /// Appends the time (yyyyMMddHHmm as an Int64, 8 bytes) to the usage file once in each
        /// 10-minute slot the program runs; the usage report counts 10 minutes a slot.
        /// </summary>
        void RecordUsedTime()
        {
            long now = long.Parse(DateTime.Now.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture));
            if (now / 10 == usedTimeSlot)
                return;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Data.USEDTIMEDB));
                using (FileStream fs = new FileStream(Data.USEDTIMEDB, FileMode.Append, FileAccess.Write))
                {
                    fs.Write(BitConverter.GetBytes(now), 0, 8);
                }
                usedTimeSlot = now / 10;
            }
            catch (IOException)
            {
                // The next tick tries the slot again.
            }
        }

        /// <summary>True while the program has finished starting.</summary>
        public bool isLoadCompleted
        {
            get { return RegHelperCom.Instance.isLoadCompleted; }
        }

        /// <summary>True when the program runs on the primary screen.</summary>
        public static bool isPrimaryScreen
        {
            get { return RegHelperCom.CurrentScreen == null || RegHelperCom.CurrentScreen.Primary; }
        }

        /// <summary>The editions that work with PowerPoint through PowerPPT: all but the document edition.</summary>
        public static bool IsAllowPowerPPTUseProduct()
        {
            return RegiHelperSrc.ProductMode != RegHelperCom.enumProductMode.DocMode;
        }

        /// <summary>Goes to the mode set in ToBeWindowMode.</summary>
        public void doTobeWindowMode()
        {
            cmdbGotoMode_Executed(this, null);
        }

        /// <summary>The page's thumbnail shows the live canvas, or (bLive false) its saved picture.</summary>
        public void CopyDesign(PageHolder sli, bool bLive)
        {
            if (sli != null)
                sli.SetBrush(bLive ? canvas : null);
        }

        /// <summary>The content library shows the folders of its folder setting again (after the settings changed it).</summary>
        public void PopupContentLib_Opened(object sender, EventArgs e)
        {
            PageNavi2018 navi = pageExplorer as PageNavi2018;
            TreeViewItem root = navi == null ? null : navi.getContentLibTreeView().Items[0] as TreeViewItem;
            if (root != null)
            {
                root.Tag = strContentsLibDirectory;
                root.Items.Clear();
                subDirectoryInspect(ref root, 1);
            }
        }
    }
}
