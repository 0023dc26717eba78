using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using PowerInkLib;

using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Management;

using System.Windows.Forms;
using Microsoft.Office.Interop.PowerPoint;
using Window = System.Windows.Window;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using MyCtrlLib;
using PenTouchCommon;
using System.Windows.Interop;

namespace ValdeFen
{
    /// <summary>
    /// wndConfig.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndConfig : Window
    {
        /// <summary>
        /// Static, so one value is shared by every wndConfig instance and lasts for the life of the
        /// process.
        /// </summary>
        public static bool bOnReporting = false;

        public static string s1 = "";
        public static string s2 = "";

    }

}
