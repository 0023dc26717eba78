using System;
using System.Windows.Documents;
using PenTouchCommon;

namespace ValdeFen
{
    // The settings' part of the main window.
    public partial class PowerInkWindow
    {
        /// <summary>The window's Topmost as the settings last asked for it; AlwaysTopMost clears it after each change.</summary>
        public bool? this_Topmost;

        /// <summary>The two-person board, while it is open (none here opens it).</summary>
        internal Panel2ManBoard m_Panel2ManBoard;

        partial void InitSettings()
        {
            // The update site the update check asks (RegiHelperSrc.UpdateSiteUri).
            RegiHelperSrc.updateSiteInfoAction();
            // The menus read their size ratios from RegHelperCom; reading them here hands the
            // stored ones on.
            double ratio = RegiHelperSrc.Instance.MenuSizeRatio + RegiHelperSrc.Instance.MenuSizeRatio_Lite
                + RegiHelperSrc.Instance.MenuSizeRatio2016 + RegiHelperSrc.Instance.MenuSizeRatio2018
                + RegiHelperSrc.Instance.MenuSizeRatio2018Sft;
            // Reading PenWidth1 seeds the thickness buttons' widths (GetPenWidth) on the first run.
            int penWidth1 = RegiHelperSrc.Instance.PenWidth1;
        }

        /// <summary>The protractor's angle changed (RegiHelperSrc.Angle): the adorners over the board draw again.</summary>
        public void AdornerAngleChanged()
        {
            AdornerLayer layer = canvas == null ? null : AdornerLayer.GetAdornerLayer(canvas);
            if (layer != null)
                layer.Update();
        }

        /// <summary>The board canvas's width (the screen's while the canvas is not laid out).</summary>
        public static double CWidth()
        {
            if (Instance != null && Instance.canvas != null && Instance.canvas.ActualWidth > 0)
                return Instance.canvas.ActualWidth;
            return SWidth();
        }

        /// <summary>
        /// True when the update site's build number is newer than the running one, so an update
        /// can be installed. Build numbers are whole numbers; one that is not gives false.
        /// </summary>
        public static bool updatePossibleCondition(string localBuild, string serverBuild)
        {
            long local, server;
            if (!long.TryParse((localBuild ?? "").Trim(), out local) || !long.TryParse((serverBuild ?? "").Trim(), out server))
                return false;
            return server > local;
        }
    }
}
