/*
 * Gives PageNavi2018's nested ActionInvoker a Run method that executes its stored action.
 */
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace ValdeFen
{
    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
    {
        private sealed partial class ActionInvoker
        {
            public void Run()
            {
                // Runs synchronously on the calling thread, so any exception from the action
                // reaches Run's caller.
                action.Invoke();
            }
        }
    }
}
