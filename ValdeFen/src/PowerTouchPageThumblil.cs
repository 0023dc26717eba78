using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace ValdeFen
{
    /// <summary>
    /// The total size is a long, while each received chunk is reported as an int.
    /// </summary>
    public delegate void FTPDownloadTotalSizeHandle(long totalSize);
    public delegate void FTPDownloadReceivedSizeHandle(int RcvSize);

    /// <summary>
    /// Marks whether a posted value is a plain field or a file.
    /// </summary>
    public enum PostDataParamType { Field, File };

    /// <summary>
    /// Contract for the content library panel. It has two tree and list pairs, one for contents and
    /// one for clips. Members ending in 2 or _call expose the underlying control's own members
    /// through this interface.
    /// </summary>
    public interface IContentsLibControl
    {
        System.Windows.Data.BindingExpressionBase SetBinding2(System.Windows.DependencyProperty dp, System.Windows.Data.BindingBase binding);
        TreeView getContentLibTreeView();
        TreeView getContentLibTreeView_Clip();
        ListView getListView();
        ListView getListView_Clip();
        void setIsTreeViewOpening(bool b);
        void setVisibility2(Visibility v);
        Boolean getIsVisible2();
        Visibility getVisibility2();

        void setGrdCon_Visibility(Visibility v);
        void setGrdClip_Visibility(Visibility v);
        
        void showConClip_Con_Click(object sender, RoutedEventArgs e);
        void TreeViewItem_Clip_Selected(object sender, RoutedEventArgs e);
        Boolean getIsFocused();
        void Focus2();
        bool getGrdCon_Visibility();
        void setIsDoubleClicked(bool v);
        /// <summary>
        /// lclPoint is passed by ref, so the implementation can change the caller's point.
        /// </summary>
        bool DragSubProcess_call(System.Windows.RoutedEventArgs e, System.Windows.Controls.ListView parent, ref System.Windows.Point lclPoint);
        void CaptureMouse_call();
        void CaptureStylus_call();
        void ReleaseMouseCapture_call();
        void ReleaseStylusCapture_call();
        void setListView_SelectedIndex(int v);
        void setListView_Clip_SelectedIndex(int v);
        object getListView_SelectedItem();
        object getListView_Clip_SelectedItem();
        int getX(Boolean v);
        /// <summary>
        /// orHide defaults to false.
        /// </summary>
        void doA03Action(int act_id, bool orHide = false);
        void setOffsetY(double y);
    }
}
