/*
 * Declares the delegate signatures and static state used by the PowerPenA03MainMenu control, plus
 * a small color record and a non-generic comparer. The drawing attributes, first-time flags,
 * edge-fix flags and process handle are static, so every instance of the control shares them. The
 * comparer orders delimited strings by the number before the first delimiter.
 */
using PenTouchA03;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Diagnostics;

using PenTouchCommon;

namespace PenTouchA03
{
    public partial class PowerPenA03MainMenu : UserControl
    {

        public delegate int confModeHandler();
       
        public delegate void ClickedF6Handler();
        public delegate void ClickedF6MaxHandler();
        public delegate void EvtFlushStrokesAllHandler();
        public delegate void EvtPreSelectedStrokeAndObjectRemoveHandler();
        public delegate void EvtIsEraserProcessFalseHandler();
        public delegate void EvtApplyCustomBgColorHandler(System.Windows.Media.Color c);
        public delegate void IntEventHandler(int i);

        private static Process cboardProcess = null;
      
        private static bool m_bFromLeftFix = true;
        private static bool m_bFromRightFix = true;

        /// <summary>
        /// Static, so all instances of the control share one DrawingAttributes object. The property
        /// below returns this same object rather than a copy, so a change made through any instance
        /// is seen by all of them.
        /// </summary>
        private static DrawingAttributes m_drawingAttr = new DrawingAttributes();

        /* m_drawingAttr */
        public DrawingAttributes DrawingAttributes{
            get { return m_drawingAttr; }
        }

        private static bool bFirst = true;
        private static bool bFirstMoveTo = true;

        public static double HEIGHT808 = 808;
        public static int MAIN_BODY_WIDTH = 398;

        private static bool searchByProcessName = false;

        public delegate void EventFirstViewHandler();
        public delegate void DoPTModeHandler();
        public delegate void DoWriteModeHandler();
        public delegate void DoWindowModeHandler();
        public delegate void DoArrangeFirstHandler();
       

        /// <summary>
        /// Groups integer red, green and blue values with a display name. The constructor stores
        /// the values as given and does no range checking.
        /// </summary>
        public struct StruColor
        {
            public int r;
            public int g;
            public int b;
            public string colorName;
            public StruColor(int p_r, int p_g, int p_b, string n)
            {
                r = p_r;
                g = p_g;
                b = p_b;
                colorName = n;
            }
        }

        public delegate void DoMainArrayByPointHandler();
        public delegate void PenTypeBtnActivateHandler(bool b);
        public delegate void SaveDocumentHandler(object tag);
        public delegate void EvtShowPopupHandler();
        public delegate void RdoCBoardCheckedHandler(bool is_checked, string confArchName, int mode, Process prc);
    }

    /// <summary>
    /// Compares objects by the numeric text before the first delimiter, which defaults to '|'. Only
    /// that leading part takes part in ordering, so items with equal numbers compare as equal.
    /// </summary>
    public class SortNumberAsendingHelper : System.Collections.IComparer
    {
        private char delim = '|';
        public SortNumberAsendingHelper()
        {
        }
        public SortNumberAsendingHelper(char p_delim)
        {
            delim = p_delim;
        }
        int System.Collections.IComparer.Compare(Object a, Object b)
        {
            double numA = RegHelperCom.ToDouble(a.ToString().Split(delim)[0], 99999); // コンマ付き、不正文字で99999を返すという筋書きだがいまいち
            double numB = RegHelperCom.ToDouble(b.ToString().Split(delim)[0], 99999);
            // Sorts ascending. For example, with "3|abc" and "12|x", numA is 3 and numB is 12, so
            // the result is -1. Text whose leading part is not numeric falls back to 99999 and
            // sorts after normal numbers.
            if (numB < numA)
                return 1;
            else if (numA < numB)
                return -1;
            else
                return 0;

        }
    }
}
