using System;
using System.Windows;

namespace PenTouchCommon
{
    /// <summary>
    /// The in-process message bus between the main window and the menus (A01/A03). The message
    /// code travels as the sender of the event: the menus read it with Convert.ToInt32(sender).
    /// toMain carries the menus' codes (the UClass agent messages) to the main window, which
    /// passes them on to the agent; toA01 carries the agent's and the main window's codes to the
    /// menus (Main_to_A01).
    /// </summary>
    public class EventCommon
    {
        private static readonly EventCommon instance = new EventCommon();

        public static EventCommon Instance
        {
            get { return instance; }
        }

        /// <summary>Main window to menus.</summary>
        public event EventHandler<RoutedEventArgs> Main_to_A01;

        /// <summary>Menus to main window.</summary>
        public event EventHandler<RoutedEventArgs> A01_to_Main;

        /// <summary>Sends code from a menu to the main window.</summary>
        public void toMain(int code)
        {
            EventHandler<RoutedEventArgs> h = A01_to_Main;
            if (h != null)
                h(code, new RoutedEventArgs());
        }

        /// <summary>Sends code from the main window to every menu listening.</summary>
        public void toA01(int code)
        {
            EventHandler<RoutedEventArgs> h = Main_to_A01;
            if (h != null)
                h(code, new RoutedEventArgs());
        }
    }
}
