/*
 * Part of a WPF pen-tool menu control that mirrors the shared RegHelperCom settings (colour,
 * thickness, brush type, editing and window mode) onto its radio buttons and check boxes, and
 * places itself on screen. Placement always goes through the TranslateTransform at index 3 of the
 * control's TransformGroup RenderTransform. Fixed sizes, the screen size and MenuSizeRatio2018
 * give the scaled size used for edges and clamping. MoveTo and setArray share bFirstMoveTo: the
 * first of them to run centres the menu and picks a side, and later calls toggle the expanded or
 * collapsed storyboards and update AlignMode. The parent is reached only through optional delegate
 * fields, each invoked only when non-null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using PenTouchCommon;

namespace PenTouchA03
{
    public partial class PowerPenA03MainMenu : UserControl
    {

        /// <summary>
        /// A null argument leaves that group of six buttons as it is, so SetPageEnabled(false,
        /// null) disables only the previous-page buttons. IsHitTestVisible is set together with
        /// IsEnabled so a disabled button also stops taking pointer input.
        /// </summary>
        public void SetPageEnabled(Nullable<bool> b_pre, Nullable<bool> b_next) {
            if (b_pre!=null) {
                this.btnPagePre1.IsEnabled = (bool)b_pre;
                this.btnPagePre1.IsHitTestVisible = (bool)b_pre;
                this.btnPagePre2.IsEnabled = (bool)b_pre;
                this.btnPagePre2.IsHitTestVisible = (bool)b_pre;
                this.btnPagePre3.IsEnabled = (bool)b_pre;
                this.btnPagePre3.IsHitTestVisible = (bool)b_pre;
                this.btnPagePre4.IsEnabled = (bool)b_pre;
                this.btnPagePre4.IsHitTestVisible = (bool)b_pre;
                this.btnPagePre5.IsEnabled = (bool)b_pre;
                this.btnPagePre5.IsHitTestVisible = (bool)b_pre;
                this.btnPagePre6.IsEnabled = (bool)b_pre;
                this.btnPagePre6.IsHitTestVisible = (bool)b_pre;
            }
            if (b_next!=null) {
                this.btnPageNext1.IsEnabled = (bool)b_next;
                this.btnPageNext1.IsHitTestVisible = (bool)b_next;
                this.btnPageNext2.IsEnabled = (bool)b_next;
                this.btnPageNext2.IsHitTestVisible = (bool)b_next;
                this.btnPageNext3.IsEnabled = (bool)b_next;
                this.btnPageNext3.IsHitTestVisible = (bool)b_next;
                this.btnPageNext4.IsEnabled = (bool)b_next;
                this.btnPageNext4.IsHitTestVisible = (bool)b_next;
                this.btnPageNext5.IsEnabled = (bool)b_next;
                this.btnPageNext5.IsHitTestVisible = (bool)b_next;
                this.btnPageNext6.IsEnabled = (bool)b_next;
                this.btnPageNext6.IsHitTestVisible = (bool)b_next;
            }
        }

        /// <summary>
        /// The getter returns the cached flag. Assigning false does not store false: it reloads the
        /// five dynamic colour labels from RegHelperCom and then sets the flag to true. Assigning
        /// true just stores it.
        /// </summary>
        public bool colorNameOK {
            get {
                return this.m_colorNameOK;
            }
            set {
                if (!value) {
                    rdoColor1.Content = getColorName(RegHelperCom.Instance.DynamicColor1);
                    rdoColor2.Content = getColorName(RegHelperCom.Instance.DynamicColor2);
                    rdoColor3.Content = getColorName(RegHelperCom.Instance.DynamicColor3);
                    rdoColor4.Content = getColorName(RegHelperCom.Instance.DynamicColor4);
                    rdoColor5.Content = getColorName(RegHelperCom.Instance.DynamicColor5);
                    this.m_colorNameOK = true;
                }
                else {
                    this.m_colorNameOK = value;
                }
            }
        }
        public void setColor(System.Windows.Media.Color c)
        {
            // In dynamic colour mode the five labels are loaded once, when colorNameOK is still
            // false. Assigning true below goes through the setter's plain-store branch.
            if (RegHelperCom.Instance.DynamicColorMode) {
                if (!this.colorNameOK) {
                    rdoColor1.Content = getColorName(RegHelperCom.Instance.DynamicColor1);
                    rdoColor2.Content = getColorName(RegHelperCom.Instance.DynamicColor2);
                    rdoColor3.Content = getColorName(RegHelperCom.Instance.DynamicColor3);
                    rdoColor4.Content = getColorName(RegHelperCom.Instance.DynamicColor4);
                    rdoColor5.Content = getColorName(RegHelperCom.Instance.DynamicColor5);
                    this.colorNameOK = true;
                }
                // The tests run in the order 5, 4, 3, 1, 2, so the earlier match wins when two
                // dynamic colours are equal. For example, if DynamicColor1 equals DynamicColor5,
                // rdoColor5 is checked. A colour matching none of them checks rdoColorSelect.
                if (c == RegHelperCom.Instance.DynamicColor5) {
                    rdoColor5.IsChecked = true;
                } else if (c == RegHelperCom.Instance.DynamicColor4) {
                    rdoColor4.IsChecked = true;
                } else if (c == RegHelperCom.Instance.DynamicColor3) {
                    rdoColor3.IsChecked = true;
                } else if (c == RegHelperCom.Instance.DynamicColor1) {
                    rdoColor1.IsChecked = true;
                } else if (c == RegHelperCom.Instance.DynamicColor2) {
                    rdoColor2.IsChecked = true;
                } else {
                    rdoColorSelect.IsChecked = true;
                }
            }
            else {
                // Only black, white, DodgerBlue, red and yellow have their own buttons. Orange,
                // green, DarkBlue, magenta and any other colour all check rdoColorSelect.
                if (c == Colors.Black) {
                    rdoColorBlack.IsChecked = true;
                }
                else if (c == Colors.White) {
                    rdoColorWhite.IsChecked = true;
                } else if (c == Colors.Orange) {
                    rdoColorSelect.IsChecked = true;
                } else if (c == Colors.DodgerBlue) {
                    rdoColorBlue.IsChecked = true;
                } else if (c == Colors.Red) {
                    rdoColorRed.IsChecked = true;
                } else if (c == Colors.Yellow) {
                    rdoColorYellow.IsChecked = true;
                    // Yellow is the only case that also asks the button to redraw.
                    rdoColorYellow.InvalidateVisual();
                } else if (c == Colors.Green) {
                    rdoColorSelect.IsChecked = true;
                } else if (c == Colors.DarkBlue) {
                    rdoColorSelect.IsChecked = true;
                } else if (c == Colors.Magenta) {
                    rdoColorSelect.IsChecked = true;
                } else {
                    rdoColorSelect.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Only indexes 1 to 6 check a button. Any other value changes nothing, so the earlier
        /// selection stays shown.
        /// </summary>
        public void setPenTichkness(int idx)
        {
            switch (idx) {
                case 1:
                    rdoThickness1.IsChecked = true;
                    break;
                case 2:
                    rdoThickness2.IsChecked = true;
                    break;
                case 3:
                    rdoThickness3.IsChecked = true;
                    break;
                case 4:
                    rdoThickness4.IsChecked = true;
                    break;
                case 5:
                    rdoThickness5.IsChecked = true;
                    break;
                case 6:
                    rdoThickness6.IsChecked = true;
                    break;
            }  // End of switch (idx)
        }

        public void setRdoEraseObjectChecked(bool p)
        {
            rdoEraserObject.IsChecked = p;
        }

        // セレクトボタンのOFF(一種類ペン選択で呼ばれる)
        public void procSbPenNoSelect(bool bForce = false)
        {
            // A forced call clears the three-state flag on the three pen-type buttons and unchecks
            // thickness buttons 2 to 4, the listed colour buttons and every shape-pen button,
            // whatever the editing mode.
            if (bForce)
            {
                rdoFuncPenNormal.IsThreeState = false;
                rdoFuncPenPressure.IsThreeState = false;
                rdoFuncPenHighlight.IsThreeState = false;
                rdoThickness2.IsChecked = false;
                rdoThickness3.IsChecked = false;
                rdoThickness4.IsChecked = false;
                rdoColorBlack.IsChecked = false;
                rdoColorBlue.IsChecked = false;
                rdoColorRed.IsChecked = false;
                rdoColorSelect.IsChecked = false;
                rdoColorWhite.IsChecked = false;
                rdoPenFree.IsChecked = false;
                rdoPenDiagramRevision.IsChecked = false;
                rdoPenEllipse.IsChecked = false;
                rdoPenHorizontal.IsChecked = false;
                rdoPenIndicate.IsChecked = false;
                rdoPenPolygon.IsChecked = false;
                rdoPenRectangle.IsChecked = false;
                rdoPenRightAngleTriangle.IsChecked = false;
                rdoPenStrait.IsChecked = false;
                rdoPenTriangle.IsChecked = false;
                rdoPenDottedLine.IsChecked = false;
                rdoPenWave.IsChecked = false;
            }
            else
            {
                // The pen-type buttons keep three-state mode only while the editing mode is Ink.
                if (RegHelperCom.Instance.EditingMode != System.Windows.Controls.InkCanvasEditingMode.Ink)
                {
                    rdoFuncPenNormal.IsThreeState = false;
                    rdoFuncPenPressure.IsThreeState = false;
                    rdoFuncPenHighlight.IsThreeState = false;
                }
                switch (RegHelperCom.Instance.EditingMode)
                {
                    case System.Windows.Controls.InkCanvasEditingMode.Select:
                        // IsChecked is a nullable bool, so this branch runs only when the button
                        // is explicitly unchecked, not when it is indeterminate. It starts
                        // sbPenNoSelectEdit, clears the pen-type and HOME-menu selections, and
                        // calls eraseSelOff.
                        if (this.rdoUCMainMenu.IsChecked == false)
                        {
                            // ここからペン系の処理
                            myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                            rdoFuncPenNormal.IsChecked = false;
                            rdoFuncPenPressure.IsChecked = false;
                            rdoFuncPenHighlight.IsChecked = false;
                            // ここまで
                            myStoryboardTmp.Begin(this);
                            eraseSelOff();
                            // ここからHOMEメニュー以下の処理
                            rdoFuncDocument.IsChecked = false;
                            rdoFunctionOpen.IsChecked = false;
                            rdoUCMainMenu.IsChecked = false;
                            // ここまで
                        }
                        break;
                }  // End of switch (RegHelperCom.Instance.EditingMode)
                // In the EXT_WIN4_H window mode the same thickness, colour and shape selections as
                // the forced path are cleared. In other modes they are left as they are.
                if (RegHelperCom.Instance.CurrentWindowMode == MYBOARD_MODE.EXT_WIN4_H)
                {
                    rdoThickness2.IsChecked = false;
                    rdoThickness3.IsChecked = false;
                    rdoThickness4.IsChecked = false;
                    rdoColorBlack.IsChecked = false;
                    rdoColorBlue.IsChecked = false;
                    rdoColorRed.IsChecked = false;
                    rdoColorSelect.IsChecked = false;
                    rdoColorWhite.IsChecked = false;
                    rdoPenFree.IsChecked = false;
                    rdoPenDiagramRevision.IsChecked = false;
                    rdoPenEllipse.IsChecked = false;
                    rdoPenHorizontal.IsChecked = false;
                    rdoPenIndicate.IsChecked = false;
                    rdoPenPolygon.IsChecked = false;
                    rdoPenRectangle.IsChecked = false;
                    rdoPenRightAngleTriangle.IsChecked = false;
                    rdoPenStrait.IsChecked = false;
                    rdoPenTriangle.IsChecked = false;
                    rdoPenDottedLine.IsChecked = false;
                    rdoPenWave.IsChecked = false;
                }
            }  // End of if (bForce) else
        }

        public void setChkFuncMagnify(bool b)
        {
            chkFuncMagnify.IsThreeState = b;
        }

        public void setScaleFactorH(double s)
        {
            this.scaleFactorH = 1d;
        }
        public double getScaleFactorH() {
            return this.scaleFactorH;
        }

        public void setArray()
        {
            this.setArray(this.nLatestSettingPos);
        }

        public void showMaxF6()
        {
            // AlignMode 1 or 3 becomes 3 with right alignment. Every other value, including 2 and
            // 4, becomes 4 with left alignment.
            if (this.AlignMode == 1 || this.AlignMode == 3) {
                this.AlignMode = 3; // showRight
                this.showRightAlign();
            } else {
                this.AlignMode = 4; // showLeft
                this.showLeftAlign();
            }
        }
        public void setArray(int p)
        {
            bool bShowAutoRange = false;
            // The layout is updated first so that ActualHeight, used for vertical centring below,
            // is current. The RenderTransform must be a TransformGroup with a TranslateTransform
            // at index 3, or the casts throw.
            this.UpdateLayout();
            System.Windows.Media.TransformGroup tg = (System.Windows.Media.TransformGroup)this.RenderTransform;
            System.Windows.Media.TranslateTransform tt = (System.Windows.Media.TranslateTransform)tg.Children[3];
            Storyboard s;
            // Only p == 2 takes the right-side branch. Any other value, such as 0 or 1, is treated
            // as left.
            switch (p)
            {
                case 2:	// -- Right -- 
                    // After the first placement, a call toggles state based on which button is
                    // visible. If btnHideThisToLeft is visible, sbF6maxedR runs and AlignMode
                    // becomes 3. If btnF6 is visible, sbF6minedR runs and AlignMode becomes 1. If
                    // neither is visible, AlignMode keeps its value.
                    if (!bFirstMoveTo)
                    {
                        if (this.btnHideThisToLeft.IsVisible)
                        {
                            // 表示したい
                            s = (Storyboard)this.Resources["sbF6maxedR"];
                            s.Begin(this);
                            this.AlignMode = 3; //右
                            this.doAlign(2);
                        }
                        else if (this.btnF6.IsVisible)
                        {
                            // 隠したい
                            s = (Storyboard)this.Resources["sbF6minedR"];
                            s.Begin(this);
                            this.AlignMode = 1; //未表示
                            grdD.Visibility = Visibility.Collapsed;
                            this.sbWingOff();

                        }
                    }
                    // AlignMode 2 or 4 pins the menu to the left edge even in this branch.
                    // Otherwise it sits flush right. For example, with SWidth 1920 and a scaled
                    // body width of 200, X is 1720.
                    if (this.AlignMode == 4 || this.AlignMode == 2) {
                        tt.X = 0d;
                    }
                    else {
                        tt.X = PenTouchCommon.RegHelperCom.Instance.SWidth 
                            - MAIN_BODY_WIDTH * this.scaleFactorH 
                            * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.subScale;
                    }
                    // Only the first placement centres the menu vertically and clears
                    // bFirstMoveTo. For example, SHeight 1080 with a scaled height of 800 gives Y
                    // = 140. Later calls keep Y and call ShowAutoRange instead.
                    if (bFirstMoveTo)
                    {
                        bFirstMoveTo = false;
                        tt.Y = (PenTouchCommon.RegHelperCom.Instance.SHeight - this.ActualHeight * this.scaleFactorH 
                            * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.subScale) / 2d;
                    }
                    else
                    {
                        bShowAutoRange = true;
                    }
                    // Recorded so that the parameterless setArray can reapply the same side.
                    this.nLatestSettingPos = 2;
                    this.bSetedArray_1or2 = true;
                    break;
                default: // -- Left --
                    if (!bFirstMoveTo)
                    {
                        // This mirrors the right branch with the left storyboards. A visible
                        // btnHideThisToLeft collapses the menu (AlignMode 4), and a visible btnF6
                        // expands it (AlignMode 2).
                        if (this.btnHideThisToLeft.IsVisible)
                        {
                            s = (Storyboard)this.Resources["sbF6minedL"];
                            s.Begin(this);
                            this.AlignMode = 4; //左
                            grdD.Visibility = Visibility.Collapsed;
                            this.sbWingOff();
                        }
                        else if (this.btnF6.IsVisible)
                        {
                            s = (Storyboard)this.Resources["sbF6maxedL"];
                            s.Begin(this);
                            this.AlignMode = 2;
                        }
                    }
                    // The X rule is the same as in the right branch: AlignMode 2 or 4 goes to 0,
                    // any other mode goes flush right.
                    if (this.AlignMode == 2 || this.AlignMode == 4) {
                        tt.X = 0d;
                    }
                    else {
                        tt.X = PenTouchCommon.RegHelperCom.Instance.SWidth 
                            - MAIN_BODY_WIDTH * this.scaleFactorH 
                            *  PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.subScale;
                    }
                    if (bFirstMoveTo)
                    {
                        bFirstMoveTo = false;
                        //上下の中心に表示する
                        tt.Y = (PenTouchCommon.RegHelperCom.Instance.SHeight - this.ActualHeight * this.scaleFactorH 
                            * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.subScale) / 2d;
                    }
                    else
                    {
                        bShowAutoRange = true;
                    }
                    // Any non-2 argument is stored as 1, so setArray() later reapplies the left
                    // side.
                    this.nLatestSettingPos = 1;
                    this.bSetedArray_1or2 = true;
                    break;
            }
            if (bShowAutoRange)
            {
                ShowAutoRange();
            }
            
        }
        public void setArrayPoint()
        {
            // Positioning by point is handed to the parent through the delegate. With no
            // subscriber nothing happens.
            if (this.doMainArrayByPointHandlers != null) {
                this.doMainArrayByPointHandlers();
            }
        }
        public void MoveTo(double x, double y)
        {
            // Passing (-1, -1) means use the default spot: the menu is centred at three quarters
            // of the screen width and at half its height. The +1 pushes it just past the
            // centre-line test below, so the first call picks the right-side (sbF6maxedR) branch.
            if (x == -1 && y == -1) {
                x = (PenTouchCommon.RegHelperCom.Instance.SWidth * 3 / 4) 
                    - (this.this_ActualWidth() * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.scaleFactorH / 2) + 1;
                y = (PenTouchCommon.RegHelperCom.Instance.SHeight / 2) 
                    - (this.this_ActualHeight() * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.scaleFactorH / 2);
            }
            // Only the first placement chooses a storyboard. It compares the menu's horizontal
            // centre with the screen centre. For example, with SWidth 1920 and a scaled width of
            // 200, x = 900 gives centre 1000 > 960, so sbF6maxedR and AlignMode 3; x = 800 gives
            // 900, so sbF6maxedL, AlignMode 2 and doAlign(1).
            if (bFirstMoveTo) {
                bFirstMoveTo = false;
		        if (PenTouchCommon.RegHelperCom.Instance.SWidth / 2 < (x + this.this_ActualWidth() 
                    * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.scaleFactorH / 2))
                {
                    // 少なくとも、左半分からは出ているので、展開する 
                    myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedR"];
                    myStoryboardTmp.Begin(this);
                    this.AlignMode = 3;
                } else {
                    // 少なくとも、右半分からは出ているので、展開する 
                    myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedL"];
                    myStoryboardTmp.Begin(this);
                    this.AlignMode = 2;
                    this.doAlign(1);
		        }
            }
            TransformGroup tg = (TransformGroup)this.RenderTransform;
            System.Windows.Media.TranslateTransform tt = (System.Windows.Media.TranslateTransform)tg.Children[3];
            double xMin = 0;
            // this_WingWidth returns 0, so xMin is 0 and xMax is the screen width minus the scaled
            // body width. Unlike setArray, these bounds leave out subScale.
            xMin = this_WingWidth() * this.scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * -1;
            double xMax = PenTouchCommon.RegHelperCom.Instance.SWidth - xMin - 
                (this_ActualWidth() * this.scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018);
            double yMin = 0;
            double yMax = PenTouchCommon.RegHelperCom.Instance.SHeight - 
                (this.ActualHeight * this.scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018);
            // The position is clamped so the scaled menu stays on screen. When the menu is taller
            // than the screen, yMax is negative and any y of 0 or more is pulled to yMax.
            if (x < xMin) {
                x = xMin;
            }
            else if (xMax < x) {
                x = xMax;
            }
            if (y < yMin) {
                y = yMin;
            }
            else if (yMax < y) {
                y = yMax;
            }
            tt.X = x;
            tt.Y = y;

            // WingShowOneProcess receives the clamped X, not the requested one.
            this.WingShowOneProcess(tt.X, true);
        }
		/// <summary>
		/// Returns the fixed body width rather than the laid-out width, so position maths does not
		/// depend on a layout pass having run.
		/// </summary>
		private double this_ActualWidth() {
            return MAIN_BODY_WIDTH;
        }
		private double this_WingWidth() {
            return 0;
        }
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // DoArrangeFirst runs once, on the first render pass only.
            if (bFirst) {
                // The flag is cleared before the handler runs, so a render triggered from inside
                // the handler will not run it again.
                bFirst = false;
                if (this.doArrangeFirstHandlers != null) {
                    this.doArrangeFirstHandlers();
                }
            }
        }
		public void setStrobyBoard(string p)
        {
            // The key must name a Storyboard in this control's Resources, or the cast or Begin
            // fails.
            myStoryboardTmp = (Storyboard)this.Resources[p];
            myStoryboardTmp.Begin(this);
            // After sbPenNoSelectEdit, the HOME-menu selections are cleared only when
            // rdoUCMainMenu is explicitly unchecked, the same rule procSbPenNoSelect uses.
            if (p == "sbPenNoSelectEdit")
            {
                if (this.rdoUCMainMenu.IsChecked == false)
                {
                    rdoFuncDocument.IsChecked = false;
                    rdoFunctionOpen.IsChecked = false;
                    rdoUCMainMenu.IsChecked = false;
                }
            }
        }

        public double deltaX()
        {
            // Returns minus half the scaled width. For example, a body width of 200 with ratio and
            // scale 1 gives -100. This one uses MenuSizeRatio, not MenuSizeRatio2018.
            return ((double)(-1 * this_ActualWidth() * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio * this.scaleFactorH)) / 2d;
        }

        public double deltaY()
        {
            return ((double)(-1 * this_ActualHeight() * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio * this.scaleFactorH)) / 2d;
        }
        /// <summary>
        /// The cast to int drops any fractional part of HEIGHT808.
        /// </summary>
        private int this_ActualHeight() {
            return (int)HEIGHT808;
        }
        public Point getFirstArrangePoint(int array)
        {
            double x = 0, y = 0;

            // Y centres the scaled height vertically, including subScale, with the same rule
            // setArray uses on first placement.
            y = (PenTouchCommon.RegHelperCom.Instance.SHeight - this_ActualHeight() * this.scaleFactorH 
                * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.subScale) / 2d;

            // Array 1 gives x = 0, because the wing width is 0. Array 2 gives the screen width
            // minus the scaled body width, for example 1920 - 200 = 1720. Any other value leaves x
            // at 0.
            switch (array)
            {
                case 1:
                    x = this_WingWidth() * this.scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * -1;
                    break;
                case 2:
                    x = PenTouchCommon.RegHelperCom.Instance.SWidth 
                        + (this_WingWidth() - this_ActualWidth()) * this.scaleFactorH 
                        * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018;
                    break;
            }
            return new Point(x, y);
        }
        public void setCircleColor(System.Windows.Media.Color c)
        {
        }

        public double getScaledHalfWidth()
        {
            // Half of the scaled body width, leaving out subScale. For example, 200 at scale 1
            // gives 100.
            return this.scaleFactorH * this_ActualWidth() * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 / 2d;
        }
        public void On_Loaded(object sender, RoutedEventArgs e)
        {
            OperatingSystem osInfo = System.Environment.OSVersion;
            Version version = osInfo.Version;
            // Environment.OSVersion major versions below 6 cover Windows XP and older. Hidden
            // keeps the button's layout space while removing it from view.
            if (version.Major < 6)
            {
                rdoPenDiagramRevision.Visibility = Visibility.Hidden;
            }
        }

        public Panel getLayoutRoot()
        {
            return this.grdLayoutRoot;
        }

        private void pop_menu1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscriber the click does nothing.
            if (this.showPopupHandlers != null) {
                this.showPopupHandlers(); // 親の関数処理(クリックボタン処理等)
            }
        }

        public void setPageList(bool p)
        {
            this.btnPageList.IsEnabled = p;
            btnPageList.IsHitTestVisible = p;
        }

        public void setMode(MYBOARD_MODE value)
        {
            // Both four-window modes swap each of the six page-list buttons for its 4WinMode
            // counterpart. Every other mode shows the normal buttons and collapses the
            // counterparts.
            if (value == MYBOARD_MODE.EXT_WIN4_H || value == MYBOARD_MODE.EXT_WIN4_W) {
                // 4win時
                this.btnPageList.Visibility = Visibility.Collapsed;
                this.btnPageList4WinMode.Visibility = Visibility.Visible;
                this.btnPageList2.Visibility = Visibility.Collapsed;
                this.btnPageList4WinMode2.Visibility = Visibility.Visible;
                this.btnPageList3.Visibility = Visibility.Collapsed;
                this.btnPageList4WinMode3.Visibility = Visibility.Visible;
                this.btnPageList4.Visibility = Visibility.Collapsed;
                this.btnPageList4WinMode4.Visibility = Visibility.Visible;
                this.btnPageList5.Visibility = Visibility.Collapsed;
                this.btnPageList4WinMode5.Visibility = Visibility.Visible;
                this.btnPageList6.Visibility = Visibility.Collapsed;
                this.btnPageList4WinMode6.Visibility = Visibility.Visible;
            } else {
                // 一面時，PageList用ボタンのマスクを解除
                this.btnPageList.Visibility = Visibility.Visible;
                this.btnPageList4WinMode.Visibility = Visibility.Collapsed;
                this.btnPageList2.Visibility = Visibility.Visible;
                this.btnPageList4WinMode2.Visibility = Visibility.Collapsed;
                this.btnPageList3.Visibility = Visibility.Visible;
                this.btnPageList4WinMode3.Visibility = Visibility.Collapsed;
                this.btnPageList4.Visibility = Visibility.Visible;
                this.btnPageList4WinMode4.Visibility = Visibility.Collapsed;
                this.btnPageList5.Visibility = Visibility.Visible;
                this.btnPageList4WinMode5.Visibility = Visibility.Collapsed;
                this.btnPageList6.Visibility = Visibility.Visible;
                this.btnPageList4WinMode6.Visibility = Visibility.Collapsed;
            }
        }

        public void changeEtcState()
        {
            // An indeterminate (null) state is not equal to false, so only an explicitly unchecked
            // button is checked here.
            if (this.rdoFunctionOpen.IsChecked == false) {
                this.rdoFunctionOpen.IsChecked = true;
            }
        }

        private void rdoFuncTool_Checked(object sender, RoutedEventArgs e)
        {
            myStoryboardTmp = (Storyboard)this.Resources["sbLeft11"];
            myStoryboardTmp.Begin(this);

        }

        // キャプチャボタンが押下処理終了後に呼ばれる
        public void doChkScreenCaptureProcess(bool bCapture)
        {
            // When no capture was made, the three pen-type buttons are cleared so the user must
            // pick one again.
            chkScreenCapture.IsThreeState = bCapture;
            // キャプチャ選択が無い場合は一種類選択が必要になるように元の選択を無くしておく
            if (!bCapture)  
            {
                rdoFuncPenNormal.IsChecked = false;
                rdoFuncPenPressure.IsChecked = false;
                rdoFuncPenHighlight.IsChecked = false;
            }

        }

        private void scrollViewer1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The flag is set only for the duration of the pageCountInit call, so code it reaches
            // can tell the call came from a resize. If pageCountInit throws, the flag stays true.
            this.onScrollViewerSizeChanged = true;
            // Resizes that arrive before the control has loaded are ignored.
            if (this.IsLoaded)
            {
                pageCountInit();
            }
            this.onScrollViewerSizeChanged = false;
        }

        private void pageCountInit(int page_idx = -1)
        {
            // Only the default argument does anything: it passes the stored thickness index to
            // doPenThickNess.
            if (page_idx == -1)
            {
                doPenThickNess(RegHelperCom.Instance.getPenthicknessIndex());
            }
        }

        public void doPenThickNess(int p)
        {
            // Only index 0 clears all six thickness buttons. Other values leave them unchanged.
            if (p == 0)
            {
                this.rdoThickness1.IsChecked = false;
                this.rdoThickness2.IsChecked = false;
                this.rdoThickness3.IsChecked = false;
                this.rdoThickness4.IsChecked = false;
                this.rdoThickness5.IsChecked = false;
                this.rdoThickness6.IsChecked = false;
            }
        }

        private void radioButton2_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void radioButton2_Drop(object sender, DragEventArgs e)
        {
        }

        public void setChkMultiTouchEnable(bool p)
        {
            this.chkMultiTouch.IsThreeState = p;
        }

        public void setFirstPenBrush(ValdeFen.MyBrushTypes MainPaletteBrushType)
        {
            // An unlisted brush type leaves the pen-type buttons as they are.
            switch (MainPaletteBrushType)
            {
                case ValdeFen.MyBrushTypes.Normal:
                    rdoFuncPenNormal.IsChecked = true;
                    break;
                case ValdeFen.MyBrushTypes.Pressure:
                    rdoFuncPenPressure.IsChecked = true;
                    break;
                case ValdeFen.MyBrushTypes.Highlight:
                    rdoFuncPenHighlight.IsChecked = true;
                    break;
                default:
                    break;
            }
        }

        public void slideSide()
        {
            double xx = 0, yy = 0;
            double xMin = this_WingWidth() * this.scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * -1;
            double xMax = PenTouchCommon.RegHelperCom.Instance.SWidth - xMin - (this_ActualWidth() * this.scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018);
            // getXY fills in the current position, and the snap side is chosen by comparing that X
            // with the screen centre. For example, with SWidth 1920, X = 900 moves the menu to
            // xMin and X = 1000 moves it to xMax. MoveTo still clamps, and it runs its
            // first-placement branch if bFirstMoveTo is still set.
            this.getXY(ref xx, ref yy);
            if (xx < PenTouchCommon.RegHelperCom.Instance.SWidth / 2) {
                MoveTo(xMin, yy);
            } else {
                MoveTo(xMax, yy);
            }
        }

        private void rdoUCMainMenu_Click(object sender, RoutedEventArgs e)
        {
            // The parent is notified with true, if a handler is attached, before the menu's own
            // state changes.
            if (this.penTypeBtnActivateHandlers != null) {
                this.penTypeBtnActivateHandlers(true);
            }
            // ここから他ModeのCheckクリア処理
            myStoryboardTmp = (Storyboard)this.Resources["sbLeft21"];
            myStoryboardTmp.Begin(this);
            // When UClass is not in use, the message appears only once the lock time has passed.
            // Every click pushes the lock 2000 ms ahead, so repeated clicks keep it quiet. For
            // example, clicks at 0, 1500 and 4000 ms show the message at 0 and 4000 only.
            if (PenTouchCommon.RegHelperCom.IsUClassUsed == false)
            {
                // まだダウンロードしていないので、使われていないボタンの処理なので、連携処理はしない
                long timenow = TickMillis();
                if (this.lockTimeInvokeUClass < timenow) {
                    // 1回目だけメッセージ
                    setUClassMSG(1);
                }
                this.lockTimeInvokeUClass = timenow + 2000;    // もう2秒したら、メッセージを有効にする
                // 使っていないボタンなのでクリック禁止にする
                btnUCM01.IsEnabled = false;
                chkUCM03.IsEnabled = false;
                btnUCM04.IsEnabled = false;
            }
            else
            {
                // The click toggles grdBB. Showing it collapses the other five panels first, then
                // calls doAlign(0).
                if (this.grdBB.IsVisible)
                {
                    // 表示→非表示
                    this.grdBB.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // 非表示→表示
                    this.grdBB.Visibility = Visibility.Visible;

                    // 切替時には同じContentsControl_HOMEMENU内は全部隠す
                    this.grdBA.Visibility = Visibility.Collapsed;
                    this.grdBC.Visibility = Visibility.Collapsed;
                    this.grdD.Visibility = Visibility.Collapsed;
                    this.grdDA.Visibility = Visibility.Collapsed;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                    this.doAlign(0);
                }
            }
        }

        private void btnUCM01_Click(object sender, RoutedEventArgs e) {
            setUClassMSG(11);  // 通知要求
        }
    }
}
