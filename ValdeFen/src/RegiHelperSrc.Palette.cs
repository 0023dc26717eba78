using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using Microsoft.Win32;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using Cursor = System.Windows.Input.Cursor;
using ListBox = System.Windows.Controls.ListBox;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using Rectangle = System.Windows.Shapes.Rectangle;
using TabItem = System.Windows.Controls.TabItem;
using TextBox = System.Windows.Controls.TextBox;

namespace ValdeFen
{
    public partial class RegiHelperSrc : INotifyPropertyChanged
    {
        #region << Properties >>
        public bool isRightAble
        {
            get { return mIsRightAble; }
            set
            {
                mIsRightAble = value;
                NotifyPropertyChanged("isRightAble");
                // ScrNaviRightImage has no field and is computed from isRightAble. It must be
                // notified here, or bound images keep the old arrow.
                NotifyPropertyChanged("ScrNaviRightImage");
            }
        }

        public bool isDownAble
        {
            get { return mIsDownAble; }
            set
            {
                mIsDownAble = value;
                NotifyPropertyChanged("isDownAble");
                // ScrNaviBottomImage is computed from this flag, so it is refreshed together with
                // it.
                NotifyPropertyChanged("ScrNaviBottomImage");
            }
        }

        public bool isScaleFixMode
        {
            get { return mScaleFixMode; }
            set
            {
                mScaleFixMode = value;

                NotifyPropertyChanged("isScaleFixMode");
                // ScaleFixModeImage is computed from this flag, so it is refreshed together with
                // it.
                NotifyPropertyChanged("ScaleFixModeImage");
            }
        }

        public bool isSelectionAreaExpantion
        {
            get { return mSelectionAreaExpantion; }
            set
            {
                mSelectionAreaExpantion = value;
                NotifyPropertyChanged("isSelectionAreaExpantion");
                // SelectionAreaExpantionImage is computed from this flag, so it is refreshed
                // together with it.
                NotifyPropertyChanged("SelectionAreaExpantionImage");
            }
        }

        public ImageSource ScrNaviRightImage
        {
            // Recomputed on every read. The "2" bitmap is used when moving right is possible, and
            // the "1" bitmap otherwise.
            get { if (isRightAble) return PowerInkWindow.Bitmap2ImageSource("scrNaviArrowRight2", ""); else return PowerInkWindow.Bitmap2ImageSource("scrNaviArrowRight1", ""); }
        }

        public ImageSource ScrNaviBottomImage
        {
            get { if (isDownAble) return PowerInkWindow.Bitmap2ImageSource("scrNaviArrowBottom2", ""); else return PowerInkWindow.Bitmap2ImageSource("scrNaviArrowBottom1", ""); }

        }

        public ImageSource ScaleFixModeImage
        {
            get { if (isScaleFixMode) return PowerInkWindow.Bitmap2ImageSource("scalefixmodeon", ""); else return PowerInkWindow.Bitmap2ImageSource("scalefixmode", ""); }
        }

        public ImageSource SelectionAreaExpantionImage
        {
            get { if (isSelectionAreaExpantion) return PowerInkWindow.Bitmap2ImageSource("dragexpansionon", ""); else return PowerInkWindow.Bitmap2ImageSource("dragexpansion", ""); }
        }

        public bool AllowPaletteByLongTab
        {
            get
            {
                // The field is compared with null, so null marks it as not yet loaded. The
                // registry is read once, and later reads use the cached value.
                if (mAllowPaletteByLongTab == null)
                {
                    // The key is opened read-only here. If it is missing it is created, so the
                    // default can be written.
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    // The value is read as a string. The setter passes a bool, which RegistryKey
                    // stores as the text "True" or "False", so it round-trips through
                    // Convert.ToBoolean. Other text makes Convert.ToBoolean throw FormatException,
                    // and a non-string value fails the cast.
                    string strProperty = (string)regKey.GetValue("AllowPaletteByLongTab", "");
                    regKey.Close();
                    if (strProperty == "")
                    {
                        strProperty = "True";
                        // Going through the setter writes the default to the registry and raises
                        // change notification, so the first read persists the default.
                        this.AllowPaletteByLongTab = Convert.ToBoolean(strProperty);
                    }
                    mAllowPaletteByLongTab = Convert.ToBoolean(strProperty);
                }
                return mAllowPaletteByLongTab == true ? true : false;
            }
            set
            {
                // Opened writable because SetValue needs write access.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                regKey.SetValue("AllowPaletteByLongTab", value);
                regKey.Close();
                mAllowPaletteByLongTab = value;
                NotifyPropertyChanged("AllowPaletteByLongTab");
            }
        }

        public bool AllowPaletteGesture
        {
            get
            {
                if (mAllowPaletteGesture == null)
                {
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    // This uses the same lazy load and string storage as AllowPaletteByLongTab,
                    // with a default of True.
                    string strProperty = (string)regKey.GetValue("AllowPaletteGesture", "");
                    regKey.Close();
                    if (strProperty == "")
                    {
                        strProperty = "True";
                        this.AllowPaletteGesture = Convert.ToBoolean(strProperty);
                    }
                    mAllowPaletteGesture = Convert.ToBoolean(strProperty);
                }
                return mAllowPaletteGesture == true ? true : false;
            }
            set
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }
                regKey.SetValue("AllowPaletteGesture", value);
                regKey.Close();
                mAllowPaletteGesture = value;
                NotifyPropertyChanged("AllowPaletteGesture");
            }
        }
        //2013 : value Control
        public bool AllowPaletteByTwoFingerTab2013
        {
            get
            {
                if (mAllowPaletteByTwoFingerTab == null)
                {
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    // This uses the same lazy load and string storage, with a default of False.
                    // The backing field name lacks the 2013 suffix that the registry value name
                    // has.
                    string strProperty = (string)regKey.GetValue("AllowPaletteByTwoFingerTab2013", "");
                    regKey.Close();
                    if (strProperty == "")
                    {
                        strProperty = "False"; //변경되면 안됨!
                        this.AllowPaletteByTwoFingerTab2013 = Convert.ToBoolean(strProperty);
                    }
                    mAllowPaletteByTwoFingerTab = Convert.ToBoolean(strProperty);
                }
                return mAllowPaletteByTwoFingerTab == true ? true : false;
            }
            set
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                regKey.SetValue("AllowPaletteByTwoFingerTab2013", value);
                regKey.Close();
                mAllowPaletteByTwoFingerTab = value;
                NotifyPropertyChanged("AllowPaletteByTwoFingerTab2013");
            }
        }

        public int StrokeBreakOutUnit
        {
            get
            {
                // Only a cached value from 1 to 99 leads to a registry read. A value of 100 or
                // more is returned as cached without touching the registry.
                if (mStrokeBreakOutUnit < 100 && mStrokeBreakOutUnit > 0)
                {
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    // The cast needs a DWORD value, which the int setter writes. A missing value
                    // reads as 0, and 0 is written back.
                    int iProperty = (int)regKey.GetValue("StrokeBreakOutUnit", 0);
                    if (iProperty == 0)
                    {
                        regKey.SetValue("StrokeBreakOutUnit", iProperty);
                    }
                    else
                    {
                        int iCheck = 0;
                        try
                        {
                            iCheck = Convert.ToInt32(iProperty);
                        }
                        catch (FormatException)
                        {
                            iCheck = 2;
                        }

                        if (iCheck < 100 && iCheck > 0)
                        {
                            iProperty = 0;

                            regKey.SetValue("StrokeBreakOutUnit", iProperty);
                        }
                    }
                    mStrokeBreakOutUnit = Convert.ToInt32(iProperty);
                    regKey.Close();
                }
                else if (mStrokeBreakOutUnit < 1)
                {
                    // Cached values below 1 are set to 0 and written back.
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    mStrokeBreakOutUnit = 0;
                    regKey.SetValue("StrokeBreakOutUnit", mStrokeBreakOutUnit);
                    regKey.Close();
                }
                return mStrokeBreakOutUnit;
            }
            set
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                // There is no range check; whatever is assigned is stored and cached.
                regKey.SetValue("StrokeBreakOutUnit", value);
                regKey.Close();
                mStrokeBreakOutUnit = value;
                NotifyPropertyChanged("StrokeBreakOutUnit");
            }
        }

        public int PTModeAutoSave
        {
            get
            {
                // Valid values are 8 to 15. Bit 8 is always set, and bits 1, 2 and 4 carry the
                // three auto-save flags. A cached value outside that range, such as 0, forces a
                // reload from the registry.
                if (mPTModeAutoSave < 8 || mPTModeAutoSave > 15)
                {
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.CreateSubKey(strKey);
                    }
                    // The cast needs a DWORD value, and the int setter writes one. When the value
                    // is missing, the default 9 (bit 8 plus flag 1) is returned and written back.
                    int iProperty = (int)regKey.GetValue("PTModeAutoSave", 9);
                    if (iProperty == 9)
                    {
                        regKey.SetValue("PTModeAutoSave", iProperty);
                    }
                    else
                    {
                        int iCheck = 9;
                        try
                        {
                            iCheck = Convert.ToInt32(iProperty);
                        }
                        catch (FormatException)
                        {
                            iCheck = -1;
                        }

                        // Stored values outside 8..15 are replaced with 9 and written back. The
                        // setter does no range check, so assigning 3 stores 3 and the next read
                        // returns 9.
                        if (iCheck < 8 || iCheck > 15)
                        {
                            iProperty = 9;
                            regKey.SetValue("PTModeAutoSave", iProperty);
                        }
                    }
                    mPTModeAutoSave = Convert.ToInt32(iProperty);
                    regKey.Close();
                }
                return mPTModeAutoSave;
            }
            set
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(strKey, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(strKey);
                }

                regKey.SetValue("PTModeAutoSave", value);
                regKey.Close();
                mPTModeAutoSave = value;
                NotifyPropertyChanged("PTModeAutoSave");
            }
        }

        public bool PTModeAutoSave1
        {
            get { return (PTModeAutoSave & 1) == 1; }
            set
            {
                if (value)
                {
                    PTModeAutoSave |= 1;
                }
                else if ((PTModeAutoSave & 1) == 1)
                {
                    // The bit is cleared with XOR only after checking that it is set, because an
                    // unconditional XOR would turn it on when it was off.
                    PTModeAutoSave ^= 1;
                }
                // Bit 8 is forced on after every change so the value stays in the 8..15 range the
                // getter accepts. Each compound assignment runs the getter and then the setter, so
                // this setter can write the registry and raise a PTModeAutoSave notification up to
                // three times.
                PTModeAutoSave |= 8;
                NotifyPropertyChanged("PTModeAutoSave1");
                // PTModeAutoSave7 reads bit 1, so it must be refreshed too. PTModeAutoSave6 does
                // not involve bit 1.
                NotifyPropertyChanged("PTModeAutoSave7");
            }
        }
        public bool PTModeAutoSave2
        {
            get { return (PTModeAutoSave & 2) == 2; }
            set
            {
                if (value)
                {
                    PTModeAutoSave |= 2;
                }
                else if ((PTModeAutoSave & 2) == 2)
                {
                    PTModeAutoSave ^= 2;
                }
                PTModeAutoSave |= 8;
                NotifyPropertyChanged("PTModeAutoSave2");
                // Bit 2 feeds both PTModeAutoSave6 and PTModeAutoSave7.
                NotifyPropertyChanged("PTModeAutoSave6");
                NotifyPropertyChanged("PTModeAutoSave7");
            }
        }
        public bool PTModeAutoSave4
        {
            get { return (PTModeAutoSave & 4) == 4; }
            set
            {
                if (value)
                {
                    PTModeAutoSave |= 4;
                }
                else if ((PTModeAutoSave & 4) == 4)
                {
                    PTModeAutoSave ^= 4;
                }
                PTModeAutoSave |= 8;
                NotifyPropertyChanged("PTModeAutoSave4");
                NotifyPropertyChanged("PTModeAutoSave6");
                NotifyPropertyChanged("PTModeAutoSave7");
            }
        }
        public bool PTModeAutoSave6
        {
            // True only when both bit 2 and bit 4 are set.
            get { return (PTModeAutoSave & 6) == 6; }
            set
            {
                if (value)
                {
                    PTModeAutoSave |= 6;
                }
                else
                {
                    // Turning it off clears both bits, each only if set, so XOR cannot switch one
                    // on.
                    if ((PTModeAutoSave & 2) == 2) PTModeAutoSave ^= 2;
                    if ((PTModeAutoSave & 4) == 4) PTModeAutoSave ^= 4;
                }
                PTModeAutoSave |= 8;
                // Both single flags are refreshed because both bits can change here.
                NotifyPropertyChanged("PTModeAutoSave2");
                NotifyPropertyChanged("PTModeAutoSave4");
                NotifyPropertyChanged("PTModeAutoSave6");
                NotifyPropertyChanged("PTModeAutoSave7");
            }
        }

        //--2013 : arrangeManage
        public Visibility floatingMainBottomMenuVisible
        {
            get { return m_floatingMainBottomMenuVisible; }
            // No change notification is raised, so bindings do not pick up a new value.
            set
            {
                m_floatingMainBottomMenuVisible = value;
            }
        }
        public Visibility floatingMainBottomMenuEdgeUDVisible
        {
            get { return m_floatingMainBottomMenuEdgeUDVisible; }
            set
            {
                m_floatingMainBottomMenuEdgeUDVisible = value;
            }
        }
        public Visibility floatingMainBottomMenu2013Visible
        {
            get { return m_floatingMainBottomMenu2013Visible; }
            set
            {
                m_floatingMainBottomMenu2013Visible = value;
            }
        }

        public Visibility screenRecVisible
        {
            get { return m_screenRecVisible; }
            set
            {
                // Any value other than Visible, including Hidden, maps to false.
                m_screenRecVisible = value;
                if (value == Visibility.Visible) IsScreenRecVisible = true;
                else IsScreenRecVisible = false;

            }
        }
        public Visibility screenNaviPopupVisible
        {
            get { return m_screenNaviPopupVisible; }
            set
            {
                m_screenNaviPopupVisible = value;
                // The flag is kept on the shared RegHelperCom instance, not in this class.
                if (value == Visibility.Visible) PenTouchCommon.RegHelperCom.Instance.IsScreenNaviVisible = true;
                else PenTouchCommon.RegHelperCom.Instance.IsScreenNaviVisible = false;
            }

        }
        public Visibility screenBoardVisible
        {
            get { return m_screenBoardVisible; }
            set
            {
                m_screenBoardVisible = value;
                if (value == Visibility.Visible) PenTouchCommon.RegHelperCom.Instance.IsScreenBoardVisible = true;
                else PenTouchCommon.RegHelperCom.Instance.IsScreenBoardVisible = false;
            }

        }
        public Visibility visualEraserVisible
        {
            get { return m_visualEraserVisible; }
            set
            {
                m_visualEraserVisible = value;
                if (value == Visibility.Visible) PenTouchCommon.RegHelperCom.Instance.IsVisualEraserVisible = true;
                else PenTouchCommon.RegHelperCom.Instance.IsVisualEraserVisible = false;
            }

        }
        public Visibility magnifyVisible
        {
            get { return m_magnifyVisible; }
            set
            {
                m_magnifyVisible = value;
                if (value == Visibility.Visible) IsMagnifyVisible = true;
                else IsMagnifyVisible = false;
            }

        }
        public Visibility spotlightVisible
        {
            get { return m_spotlightVisible; }
            set
            {
                m_spotlightVisible = value;
                if (value == Visibility.Visible) IsSpotlightVisible = true;
                else IsSpotlightVisible = false;
            }

        }
        public Visibility paletteMenu0Visible
        {
            get { return m_paletteMenu0Visible; }
            set
            {
                m_paletteMenu0Visible = value;
            }
        }
        public Visibility paletteMenu2013Visible
        {
            get { return m_paletteMenu2013Visible; }
            set
            {
                m_paletteMenu2013Visible = value;
                if (value == Visibility.Visible) IsPalette2013Visible = true;
                else IsPalette2013Visible = false;
            }
        }
        public Visibility paletteMenuUDVisible
        {
            get { return m_paletteMenuUDVisible; }
            set
            {
                m_paletteMenuUDVisible = value;
                if (value == Visibility.Visible) IsPaletteUDVisible = true;
                else IsPaletteUDVisible = false;
            }
        }

        public bool PTModeAutoSave7
        {
            get { return (PTModeAutoSave & 7) == 7; }
            set
            {
                if (value)
                {
                    // 15 is bit 8 plus all three flags.
                    PTModeAutoSave = 15;
                }
                else
                {
                    // 8 keeps only the range bit with every flag off, which the getter still
                    // accepts.
                    PTModeAutoSave = 8;
                }
                NotifyPropertyChanged("PTModeAutoSave1");
                NotifyPropertyChanged("PTModeAutoSave2");
                NotifyPropertyChanged("PTModeAutoSave4");
                NotifyPropertyChanged("PTModeAutoSave6");
                NotifyPropertyChanged("PTModeAutoSave7");
            }
        }

        public bool bHasAnimation
        {
            get { return m_bHasAnimation; }
            set
            {
                m_bHasAnimation = value;
                NotifyPropertyChanged("bHasAnimation");
            }
        }

        public InkCanvasEditingMode CanvasEditingMode
        {
            get { return m_CanvasEditingMode; }
            set
            {
                // The field is assigned first because the eraser branch below reads
                // m_CanvasEditingMode to pick which eraser button to check.
                m_CanvasEditingMode = value;

                switch (m_CanvasEditingMode)
                {
                    case InkCanvasEditingMode.EraseByPoint:
                    case InkCanvasEditingMode.EraseByStroke:
                        // This tests the canvas's current mode, not the new value. While the
                        // canvas is still in InkAndGesture, the pen buttons are left selected.
                        if (PowerInkWindow.Instance.canvas.EditingMode != InkCanvasEditingMode.InkAndGesture)
                        {
                            // Product mode N drives the 2013 menus and U the EdgeUD menus. Any
                            // other product mode updates neither.
                            if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.N)
                            {
                                PowerInkWindow.Instance.mainBottomMenu2013.procSbPenNoSelect(true);
                                PowerInkWindow.Instance.mainRightMenu2013.procSbPenNoSelect(true);
                            }
                            else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.U)
                            {
                                PowerInkWindow.Instance.mainBottomMenuEdgeUD.procSbPenNoSelect(true);
                                PowerInkWindow.Instance.mainRightMenuEdgeUD.procSbPenNoSelect(true);
                            }
                        }
                        // The two-person board is updated only when it exists and is visible.
                        // Every pen, colour and thickness check on both palettes is cleared before
                        // one eraser is checked, so no pen stays highlighted beside the eraser.
                        if (PowerInkWindow.Instance.m_Panel2ManBoard != null && PowerInkWindow.Instance.m_Panel2ManBoard.Visibility == Visibility.Visible)
                        {
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkPen1.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkPen2.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkPen3.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkColor1.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkColor2.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkColor3.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkColor4.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkTh2.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkTh3.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkTh4.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkPen1.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkPen2.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkPen3.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkColor1.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkColor2.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkColor3.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkColor4.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkTh2.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkTh3.IsChecked = false;
                            PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkTh4.IsChecked = false;
                            // EraseByPoint checks eraser 1 on both sides, and EraseByStroke checks
                            // eraser 2.
                            if (m_CanvasEditingMode == InkCanvasEditingMode.EraseByPoint)
                            {
                                PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkEraser1.IsChecked = true;
                                PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkEraser1.IsChecked = true;
                            }
                            else
                            {
                                PowerInkWindow.Instance.m_Panel2ManBoard.LeftPalette.chkEraser2.IsChecked = true;
                                PowerInkWindow.Instance.m_Panel2ManBoard.RightPalette.chkEraser2.IsChecked = true;
                            }
                        }
                        // IsSelectingMode is true only for Select. Every other branch sets it
                        // false.
                        PenTouchCommon.RegHelperCom.Instance.IsSelectingMode = false;
                        break;
                    case InkCanvasEditingMode.Select:
                        if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.N)
                        {
                            PowerInkWindow.Instance.mainBottomMenu2013.procSbPenNoSelect(true);
                            PowerInkWindow.Instance.mainRightMenu2013.procSbPenNoSelect(true);
                            // In Select mode the pen and every eraser size are unchecked, so no
                            // drawing tool appears active.
                            PowerInkWindow.Instance.mainBottomMenu2013.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenu2013.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenu2013.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenu2013.rdoEraserObject.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenu2013.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenu2013.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenu2013.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenu2013.rdoEraserObject.IsChecked = false;

                        }
                        else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.U)
                        {
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.procSbPenNoSelect(true);
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.procSbPenNoSelect(true);
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.rdoEraserObject.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.rdoEraserObject.IsChecked = false;
                        }
                        PenTouchCommon.RegHelperCom.Instance.IsSelectingMode = true;
                        break;
                    case InkCanvasEditingMode.Ink:
                    case InkCanvasEditingMode.InkAndGesture:
                        PenTouchCommon.RegHelperCom.Instance.IsSelectingMode = false;

                        // Colour and thickness are reapplied from the main palette attributes,
                        // except in OBJECT window mode.
                        if (PowerInkWindow.Instance.CurrentWindowMode != PenTouchCommon.MYBOARD_MODE.OBJECT)
                        {
                            PowerInkWindow.Instance.mainMenuPenColorSetting(PenTouchCommon.RegHelperCom.MainPaletteDrawingAttributes.Color);
                            PowerInkWindow.Instance.mainMenuPenThicknessSetting(0, PenTouchCommon.RegHelperCom.MainPaletteDrawingAttributes.Width);
                        }

                        if (PowerInkWindow.Instance.m_Panel2ManBoard != null && PowerInkWindow.Instance.m_Panel2ManBoard.Visibility == Visibility.Visible)
                        PowerInkWindow.Instance.m_Panel2ManBoard.doPaletteButtonSetting();
                        break;
                    default:
                        PenTouchCommon.RegHelperCom.Instance.IsSelectingMode = false;
                        break;
                }

                // This second pass runs for every mode but acts only for Ink and InkAndGesture. It
                // clears all eraser radios in the palette and both menus of the current product
                // mode.
                if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.N)
                {
                    switch (value)
                    {
                        case InkCanvasEditingMode.Ink:
                        case InkCanvasEditingMode.InkAndGesture:
                            PowerInkWindow.Instance.paletteMenu2013.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.paletteMenu2013.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.paletteMenu2013.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.paletteMenu2013.rdoEraserObject.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenu2013.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenu2013.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenu2013.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenu2013.rdoEraserObject.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenu2013.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenu2013.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenu2013.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenu2013.rdoEraserObject.IsChecked = false;
                            break;
                        default:
                            break;
                    }
                }
                else if (ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.U)
                {
                    switch (value)
                    {
                        case InkCanvasEditingMode.Ink:
                        case InkCanvasEditingMode.InkAndGesture:
                            PowerInkWindow.Instance.paletteMenuUD.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.paletteMenuUD.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.paletteMenuUD.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.paletteMenuUD.rdoEraserObject.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.mainBottomMenuEdgeUD.rdoEraserObject.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.rdoEraserNormalDouble.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.rdoEraserNormal.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.rdoEraserNormalHalf.IsChecked = false;
                            PowerInkWindow.Instance.mainRightMenuEdgeUD.rdoEraserObject.IsChecked = false;
                            break;
                        default:
                            break;
                    }
                }
                // Raised last, after every button already reflects the new mode.
                NotifyPropertyChanged("CanvasEditingMode");
            }
        }

        public bool IsRdoPen2013Normal
        {
            get { return mIsRdoPen2013Normal; }
            set
            {
                // Each pen-type flag is set on its own; setting one does not clear the others.
                mIsRdoPen2013Normal = value;
                NotifyPropertyChanged("IsRdoPen2013Normal");
            }
        }

        public bool IsRdoPen2013Pressure
        {
            get { return mIsRdoPen2013Pressure; }
            set
            {
                mIsRdoPen2013Pressure = value;
                NotifyPropertyChanged("IsRdoPen2013Pressure");
            }
        }
        public bool IsRdoPen2013Highlight
        {
            get { return mIsRdoPen2013Highlight; }
            set
            {
                mIsRdoPen2013Highlight = value;
                NotifyPropertyChanged("IsRdoPen2013Highlight");
            }
        }

        public bool MainPaletteIsMultiOn
        {
            get
            {
                // Every read pushes the cached value to the shared RegHelperCom instance,
                // overwriting whatever was set there directly.
                PenTouchCommon.RegHelperCom.Instance.MainPaletteIsMultiOn = mMainPaletteIsMultiOn;
                return mMainPaletteIsMultiOn;
            }
            set
            {
                mMainPaletteIsMultiOn = value;
                PenTouchCommon.RegHelperCom.Instance.MainPaletteIsMultiOn = value;
                NotifyPropertyChanged("MainPaletteIsMultiOn");
                // MainPaletteIsMultiOnVisibility depends on this flag, so it is refreshed too.
                NotifyPropertyChanged("MainPaletteIsMultiOnVisibility");
            }
        }
        #endregion

    }

}
