using System.ComponentModel;
using PenTouchCommon;

namespace ValdeFen
{
    /// <summary>
    /// The core of the settings store that the ten pieces RegiHelperSrc*.cs share: the one
    /// instance, the registry key under HKEY_CURRENT_USER, the edition and the change notice.
    /// </summary>
    public partial class RegiHelperSrc : INotifyPropertyChanged
    {
        public static readonly RegiHelperSrc Instance = new RegiHelperSrc();

        /// <summary>The registry key of the settings, under HKEY_CURRENT_USER; set once at the start.</summary>
        public static string strKey = "";

        /// <summary>The edition the program runs as; set at the start.</summary>
        public static RegHelperCom.enumProductMode ProductMode = RegHelperCom.enumProductMode.Ace;

        public event PropertyChangedEventHandler PropertyChanged;

        public static void setStrkey(string v)
        {
            strKey = v;
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
