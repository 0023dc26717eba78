/*
 * Places this menu control on the left or right screen edge, either expanded or collapsed, and
 * keeps its radio buttons in step with the shared pen settings in RegHelperCom. Each placement
 * runs a named Storyboard from the control's resources and moves the TranslateTransform at index 3
 * of the RenderTransform group. It then records the result in AlignMode: 1 is right collapsed, 2
 * is left expanded, 3 is right expanded and 4 is left collapsed. Dragging goes through
 * WingShowOneProcess, which throttles re-expansion with a one-second tick lock. Guard flags stop
 * the show methods and the wing step from re-entering themselves while they run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;




namespace PenTouchA03
{
    /// <summary>
    /// PowerPenA03MainMenu.xaml の相互作用ロジック
    /// </summary>
    public partial class PowerPenA03MainMenu : UserControl
    {

        /// <summary>
        /// Moves the menu so it follows the pointer, then asks WingShowOneProcess to snap it open.
        /// The snap is forced, skipping the one-second lock, when the menu has moved far enough
        /// from the horizontal screen centre.
        /// </summary>
        void dragThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Assumes RenderTransform is a TransformGroup whose fourth child is a
            // TranslateTransform. If it is not, the casts throw. showRightAlign, showLeftAlign and
            // getXY rely on the same layout.
            TransformGroup xform = (TransformGroup)this.RenderTransform;
            TranslateTransform animatedTranslateTransform = (TranslateTransform)xform.Children[3];

            // The offset of the pointer from startMousePoint, measured relative to the main
            // window, is added to firstPos. The menu therefore moves by the same amount as the
            // pointer since the drag began.
            Point currentMousePosition = Mouse.GetPosition(System.Windows.Application.Current.MainWindow);
            Vector dragVector = currentMousePosition - startMousePoint;

            animatedTranslateTransform.X = dragVector.X + firstPos.X;
            animatedTranslateTransform.Y = dragVector.Y + firstPos.Y;

            bool force = false;

            // Distance of the menu's left edge from the spot that would centre it. For example,
            // with SWidth 1920, width 400 and X 700: (1920 − 400) / 2 = 760, so center = |760 −
            // 700| = 60.
            double center = Math.Abs((PenTouchCommon.RegHelperCom.Instance.SWidth - this_ActualWidth()) / 2 - animatedTranslateTransform.X);

            // The threshold is 1/50 of the screen width. With 1920 that is 38.4, so the 60 in the
            // example above forces the snap.
            if (PenTouchCommon.RegHelperCom.Instance.SWidth / 50 < center)
            {
                force = true;
            }

            WingShowOneProcess(animatedTranslateTransform.X, force);
        }

        /// <summary>
        /// GetTickCount64 gives milliseconds since system start as a 64-bit count, so the lock
        /// comparison below does not wrap around.
        /// </summary>
        public static long TickMillis()
        {
            return GetTickCount64();
        }

        /// <summary>
        /// Expands the menu on its current side at most once per second unless force is set. The
        /// side is chosen from AlignMode alone: mode 3 stays right expanded, and every other mode
        /// opens on the left.
        /// </summary>
        void WingShowOneProcess(double xpos, bool force = false)
        {
            // Blocks re-entry if the storyboard or the handlers called below lead back into this
            // method during the same call.
            if (!this.onWingShowOneProcess)
            {
                try
                {
                    this.onWingShowOneProcess = true;
                    long tick = TickMillis();
                    // The lock is pushed one second ahead. For example, a call at tick 5000 sets
                    // it to 6000, so an unforced call at tick 5800 does nothing and one at 6001
                    // runs.
                    if (force || tick > nWingLockTime)
                    {
                        nWingLockTime = tick + 1000;
                        // Right expanded: plays the right-side maximise storyboard and
                        // right-aligns the inner grids through doAlign(2).
                        if (this.AlignMode == 3) //右
                        {
                            myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedR"];
                            myStoryboardTmp.Begin(this);
                            this.AlignMode = 3;
                            doAlign(2);
                        }
                        else  //左
                        {
                            // Covers modes 1, 2, 4 and any other value. It plays the left maximise
                            // storyboard and records mode 4, without changing the inner grid
                            // alignment.
                            myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedL"];
                            myStoryboardTmp.Begin(this);
                            this.AlignMode = 4;
                        }

                        // Runs the drag start and completion handlers directly with a null event
                        // argument, so they must not read e. Releasing mouse and stylus capture
                        // then ends the gesture that triggered the snap.
                        this.dragThumb_DragStarted(this, null);
                        this.dragThumb_DragCompleted(this, null);
                        this.ReleaseMouseCapture();
                        this.ReleaseStylusCapture();
                    }
                }
                finally
                {
                    // Cleared in finally, so an exception from a missing resource or a failed cast
                    // does not leave the guard stuck on.
                    this.onWingShowOneProcess = false;
                }
            }
        }

        /// <summary>
        /// Uses the visibility of btnClose4 to tell whether the menu is expanded and toggles to the
        /// other state. When the control itself is not visible, the call does nothing.
        /// </summary>
        public void showHideF6()
        {
            if (this.IsVisible)
            {
                if (this.btnClose4.IsVisible)
                {
                    this.hideF6();
                }
                else
                {
                    this.showF6();
                }
            }
        }

        /// <summary>
        /// Collapses on the side the menu currently uses: left for modes 2 and 4, right for 1, 3 or
        /// any other value.
        /// </summary>
        public void hideF6()
        {
            int nxt = this.getAlignMode();
            if (nxt == 2 || nxt == 4)
            {
                this.showLeftAlignSmall();
            }
            else
            {
                this.showRightAlignSmall();
            }
        }

        /// <summary>
        /// Expands on the current side using the same mapping: modes 2 and 4 go left, and
        /// everything else goes right.
        /// </summary>
        public void showF6()
        {
            int nxt = this.getAlignMode();
            if (nxt == 4 || nxt == 2)
            {
                this.showLeftAlign();
            }
            else
            {
                this.showRightAlign();
            }
        }

        /// <summary>
        /// The side is taken from the horizontal alignment of grdB, not from the handler's name. A
        /// right-aligned grdB collapses to the right, and any other alignment collapses to the
        /// left.
        /// </summary>
        private void btnHideThisToLeft_Click(object sender, RoutedEventArgs e)
        {
            if (this.grdB.HorizontalAlignment == System.Windows.HorizontalAlignment.Right)
            {
                this.showRightAlignSmall();
            }
            else
            {
                this.showLeftAlignSmall();
            }
        }

        /// <summary>
        /// Collapses the menu to the left edge, tells the owner through f6ClickedCallback and
        /// records mode 4.
        /// </summary>
        public void showLeftAlignSmall()
        {
            Storyboard myStoryboardTmp = (Storyboard)this.Resources["sbF6minedL"];
            myStoryboardTmp.Begin(this);

            // Array mode 1 is the value getAlignMode2ArrayMode returns for mode 4.
            this.setArray(1);

            if (this.f6ClickedCallback != null)
            {
                this.f6ClickedCallback();
            }

            this.AlignMode = 4;
            this.sbWingOff();
        }

        private void btnHideThisToRight_Click(object sender, RoutedEventArgs e)
        {
            this.showRightAlignSmall();
        }

        //各要素を左右で配置したとき
        public void setAlignModeAuto(int pos)
        {
            // Remembers whether the control was visible, so it can be shown again after the hidden
            // rearrangement.
            bool v = false;

            // pos 1 ends right collapsed. pos 2 and 3 toggle the menu and then call showMaxF6. Any
            // other value ends left collapsed.
            if (pos == 1)
            {
                if (this.IsVisible)
                {
                    this.Visibility = System.Windows.Visibility.Hidden;
                    // Application.DoEvents handles queued window messages, letting the hide take
                    // effect before the layout steps run.
                    System.Windows.Forms.Application.DoEvents();
                    v = true;
                }
                this.showMaxF6();
                System.Windows.Forms.Application.DoEvents();
                this.showRightAlignSmall();
                // Unlike the other branches, this one sets Visible even if the control was hidden
                // on entry.
                this.Visibility = System.Windows.Visibility.Visible;
            }
            else if (pos == 2)
            {
                if (this.IsVisible)
                {
                    this.Visibility = System.Windows.Visibility.Hidden;
                    System.Windows.Forms.Application.DoEvents();
                    v = true;
                }
                // Branches 2 and 3 run the same steps: toggle expanded/collapsed, pump messages,
                // then call showMaxF6.
                this.showHideF6();
                System.Windows.Forms.Application.DoEvents();
                this.showMaxF6();
                if (v)
                {
                    this.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else if (pos == 3)
            {
                if (this.IsVisible)
                {
                    this.Visibility = System.Windows.Visibility.Hidden;
                    System.Windows.Forms.Application.DoEvents();
                    v = true;
                }
                this.showHideF6();
                System.Windows.Forms.Application.DoEvents();
                this.showMaxF6();
                if (v)
                {
                    this.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                if (this.IsVisible)
                {
                    this.Visibility = System.Windows.Visibility.Hidden;
                    System.Windows.Forms.Application.DoEvents();
                    v = true;
                }
                // Any pos other than 1, 2 or 3, including 0 and negative values, lands here.
                this.showMaxF6();
                System.Windows.Forms.Application.DoEvents();
                this.showLeftAlignSmall();
                if (v)
                {
                    this.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        #region 方向

        /// <summary>
        /// Collapses the menu to the right edge, calls f6ClickedCallback and records mode 1. Array
        /// mode 2 matches getAlignMode2ArrayMode for mode 1.
        /// </summary>
        public void showRightAlignSmall()
        {
            Storyboard myStoryboardTmp = (Storyboard)this.Resources["sbF6minedR"];
            myStoryboardTmp.Begin(this);
            // Pending messages are handled after the storyboard starts and before setArray runs.
            System.Windows.Forms.Application.DoEvents();
            this.setArray(2);

            if (this.f6ClickedCallback != null)
            {
                this.f6ClickedCallback();
            }

            this.AlignMode = 1;
            this.sbWingOff();
        }

        /// <summary>
        /// Returns the raw mode. Callers compare it against 1–4 as listed for AlignMode.
        /// </summary>
        public int getAlignMode()
        {
            return this.AlignMode;
        }

        /// <summary>
        /// Only records the mode and sets the inner grids' alignment. It plays no storyboard and
        /// does not move the transform.
        /// </summary>
        public void setAlignMode(int n)
        {
            this.AlignMode = n;
            this.doAlign(0);
        }

        /// <summary>
        /// Maps the two right-side modes (1, 3) to 2, and every other mode, including unknown
        /// values, to 1.
        /// </summary>
        public int getAlignMode2ArrayMode()
        {
            int ret_value;
            if (this.AlignMode == 1 || this.AlignMode == 3)
            {
                ret_value = 2;
            }
            else
            {
                ret_value = 1;
            }
            return ret_value;
        }

        #endregion


        private void btnShowThisFromRight_Click(object sender, RoutedEventArgs e)
        {
            this.showRightAlign();
        }

        /// <summary>
        /// Aligns grdBA, grdBB and grdBC together: 1 means left, 2 means right, and 0 means derive
        /// the side from AlignMode. Any other value leaves them unchanged.
        /// </summary>
        private void doAlign(int left_right)
        {
            int swap;
            if (left_right == 0)
            {
                // Same mapping as getAlignMode2ArrayMode: modes 1 and 3 give right (2), and
                // everything else gives left (1).
                swap = this.getAlignMode();
                if (swap == 1 || swap == 3)
                {
                    left_right = 2;
                }
                else
                {
                    left_right = 1;
                }
            }
            switch (left_right)
            {
                case 1:
                    this.grdBA.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    this.grdBB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    this.grdBC.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    break;

                case 2:
                    this.grdBA.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    this.grdBB.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    this.grdBC.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
            }
        }

        /// <summary>
        /// Expands the menu on the right edge, right-aligns the inner grids and records mode 3. The
        /// shared static array value becomes 1 and the latest setting position becomes 2.
        /// </summary>
        public void showRightAlign()
        {
            try
            {
                // Skips the body when a call is already running. The finally block still sets the
                // flag back to false on every exit.
                if (!this.bOnshowRighAlign)
                {
                    this.bOnshowRighAlign = true;

                    // A shared static value read elsewhere: 1 here for the right side, 0 in
                    // showLeftAlign for the left.
                    PenTouchCommon.RegHelperCom.ProgramMainArray_Static_LiteA03 = 1;

                    Storyboard myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedR"];
                    myStoryboardTmp.Begin(this);

                    this.doAlign(2);

                    this.nLatestSettingPos = 2;

                    // Without bFromRightFix, setArrayPoint decides the position. With it, X is set
                    // so the scaled menu body touches the right screen edge.
                    if (!bFromRightFix)
                    {
                        this.setArrayPoint();
                    }
                    else
                    {
                        TransformGroup xform = (TransformGroup)this.RenderTransform;
                        TranslateTransform animatedTranslateTransform = (TranslateTransform)xform.Children[3];

                        if (PenTouchCommon.RegHelperCom.isResizeMode)
                        {
                            // X equals the screen width minus the scaled body width. For example,
                            // with SWidth 1920 and a scaled width of MAIN_BODY_WIDTH × factors =
                            // 300, X becomes 1620. Either resize mode gives this value.
                            animatedTranslateTransform.X = PenTouchCommon.RegHelperCom.Instance.SWidth - (MAIN_BODY_WIDTH * this.scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.subScale);

                        }
                        else
                        {
                            animatedTranslateTransform.X = PenTouchCommon.RegHelperCom.Instance.SWidth - (MAIN_BODY_WIDTH * this.scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * this.subScale);
                        }
                    }

                    if (this.f6MaxClickedCallback != null)
                    {
                        this.f6MaxClickedCallback();
                    }

                    this.AlignMode = 3;
                }
            }
            finally
            {
                this.bOnshowRighAlign = false;
            }
        }

        /// <summary>
        /// Reads the current menu offset from the same index-3 TranslateTransform that the drag and
        /// align code write.
        /// </summary>
        private void getXY(ref double x, ref double y)
        {
            TransformGroup xform = (TransformGroup)this.RenderTransform;
            TranslateTransform animatedTranslateTransform = (TranslateTransform)xform.Children[3];
            x = animatedTranslateTransform.X;
            y = animatedTranslateTransform.Y;
        }

        private void btnShowThisFromLeft_Click(object sender, RoutedEventArgs e)
        {
            this.showLeftAlign();
        }

        /// <summary>
        /// Expands the menu on the left edge, records mode 2 and sets the shared array value to 0.
        /// The guard flag works as in showRightAlign.
        /// </summary>
        public void showLeftAlign()
        {
            try
            {
                if (!this.bOnShowLeftAlign)
                {
                    this.bOnShowLeftAlign = true;
                    PenTouchCommon.RegHelperCom.ProgramMainArray_Static_LiteA03 = 0;
                    Storyboard myStoryboardTmp = (Storyboard)this.Resources["sbF6maxedL"];
                    myStoryboardTmp.Begin(this);

                    TransformGroup xform = (TransformGroup)this.RenderTransform;
                    TranslateTransform animatedTranslateTransform = (TranslateTransform)xform.Children[3];
                    // X = 0 pins the menu to the left edge. Y is left as it is, so the vertical
                    // drag position survives the snap.
                    animatedTranslateTransform.X = 0;

                    this.nLatestSettingPos = 1;

                    // When bFromLeftFix is set, the X = 0 above is final. Otherwise setArrayPoint
                    // may adjust the position.
                    if (!bFromLeftFix)
                    {
                        this.setArrayPoint();
                    }

                    if (this.f6MaxClickedCallback != null)
                    {
                        this.f6MaxClickedCallback();
                    }
                    this.AlignMode = 2;
                }
            }
            finally
            {
                this.bOnShowLeftAlign = false;
            }
        }

        /// <summary>
        /// Sets the state of one control named by p to v. The three pen-type buttons use
        /// IsThreeState as their active marker, and the other named buttons use IsChecked. Every
        /// call first clears all three pen markers, so at most the named pen keeps one afterwards.
        /// </summary>
        public void rdoCheckProcess(string p, bool v)
        {
            this.rdoFuncPenNormal.IsThreeState = false;
            this.rdoFuncPenPressure.IsThreeState = false;
            this.rdoFuncPenHighlight.IsThreeState = false;

            if (p == "rdoFuncPenNormal")
            {
                // Selecting a pen type also turns the eraser selection off through eraseSelOff.
                this.rdoFuncPenNormal.IsThreeState = v;
                if (v)
                {
                    this.eraseSelOff();
                }

                // The edit-panel storyboard runs only when the named pen matches the shared brush
                // type and the canvas is in Ink mode.
                if (PenTouchCommon.RegHelperCom.MainPaletteBrushType == ValdeFen.MyBrushTypes.Normal && PenTouchCommon.RegHelperCom.Instance.EditingMode == System.Windows.Controls.InkCanvasEditingMode.Ink)
                {
                    if (v)
                    {
                        // IsChecked is a nullable bool, so an indeterminate main-menu button
                        // (null) does not meet this == false test.
                        if (this.rdoUCMainMenu.IsChecked == false && (this.grdDA.Visibility != Visibility.Visible || this.grdDB.Visibility == Visibility.Visible))
                        {

                            myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                            myStoryboardTmp.Begin(this);

                            this.rdoFuncDocument.IsChecked = false;
                            this.rdoFunctionOpen.IsChecked = false;
                            this.rdoUCMainMenu.IsChecked = false;
                        }
                    }
                }
            }
            else if (p == "rdoFuncPenPressure")
            {
                this.rdoFuncPenPressure.IsThreeState = v;
                if (v)
                {
                    this.eraseSelOff();
                }

                if (PenTouchCommon.RegHelperCom.MainPaletteBrushType == ValdeFen.MyBrushTypes.Pressure && PenTouchCommon.RegHelperCom.Instance.EditingMode == System.Windows.Controls.InkCanvasEditingMode.Ink)
                {
                    if (v)
                    {
                        if (this.rdoUCMainMenu.IsChecked == false && (this.grdDA.Visibility != Visibility.Visible || this.grdDB.Visibility == Visibility.Visible))
                        {

                            myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                            myStoryboardTmp.Begin(this);

                            this.rdoFuncDocument.IsChecked = false;
                            this.rdoFunctionOpen.IsChecked = false;
                            this.rdoUCMainMenu.IsChecked = false;
                        }
                    }
                }

            }
            else if (p == "rdoFuncPenHighlight")
            {
                this.rdoFuncPenHighlight.IsThreeState = v;
                if (v)
                {
                    this.eraseSelOff();
                }

                if (PenTouchCommon.RegHelperCom.MainPaletteBrushType == ValdeFen.MyBrushTypes.Highlighter && PenTouchCommon.RegHelperCom.Instance.EditingMode == System.Windows.Controls.InkCanvasEditingMode.Ink)
                {
                    if (v)
                    {
                        if (this.rdoUCMainMenu.IsChecked == false && (this.grdDA.Visibility != Visibility.Visible || this.grdDB.Visibility == Visibility.Visible))
                        {
                            myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                            myStoryboardTmp.Begin(this);

                            this.rdoFuncDocument.IsChecked = false;
                            this.rdoFunctionOpen.IsChecked = false;
                            this.rdoUCMainMenu.IsChecked = false;
                        }
                    }
                }
            }
            else if (p == "rdoFuncLineType")
            {
                // Line-type and shape buttons map directly onto IsChecked, with no storyboard or
                // side effects.
                this.rdoFuncLineType.IsChecked = v;
            }
            else if (p == "rdoPenDiagramRevision")
            {
                this.rdoPenDiagramRevision.IsChecked = v;
            }
            else if (p == "rdoPenEllipse")
            {
                this.rdoPenEllipse.IsChecked = v;
            }
            else if (p == "rdoPenHorizontal")
            {
                this.rdoPenHorizontal.IsChecked = v;
            }
            else if (p == "rdoPenIndicate")
            {
                this.rdoPenIndicate.IsChecked = v;
            }
            else if (p == "rdoPenPolygon")
            {
                this.rdoPenPolygon.IsChecked = v;
            }
            else if (p == "rdoPenRectangle")
            {
                this.rdoPenRectangle.IsChecked = v;
            }
            else if (p == "rdoPenRightAngleTriangle")
            {
                this.rdoPenRightAngleTriangle.IsChecked = v;
            }
            else if (p == "rdoPenStrait")
            {
                this.rdoPenStrait.IsChecked = v;
            }
            else if (p == "rdoPenTriangle")
            {
                this.rdoPenTriangle.IsChecked = v;
            }
            else if (p == "rdoPenVertical")
            {
                this.rdoPenHorizontal.IsChecked = v;
            }
            else if (p == "rdoPenWave")
            {
                this.rdoPenWave.IsChecked = v;
            }
            else if (p == "rdoPenDottedLine")
            {
                this.rdoPenDottedLine.IsChecked = v;
            }
            else if (p == "rdoFuncEraser")
            {
                // The eraser button also uses IsThreeState as its active marker, like the pen
                // types.
                this.rdoFuncEraser.IsThreeState = v;
            }

            else
            {
                // An unlisted name throws. The three pen markers have already been cleared by
                // then.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Unchecks the twelve line-type and shape buttons listed here in one pass.
        /// </summary>
        public void lineTypeUnselect()
        {
            this.rdoPenFree.IsChecked = false;
            this.rdoPenRectangle.IsChecked = false;
            this.rdoPenEllipse.IsChecked = false;
            this.rdoPenIndicate.IsChecked = false;
            this.rdoPenHorizontal.IsChecked = false;
            this.rdoPenStrait.IsChecked = false;
            this.rdoPenWave.IsChecked = false;
            this.rdoPenDottedLine.IsChecked = false;
            this.rdoPenTriangle.IsChecked = false;
            this.rdoPenRightAngleTriangle.IsChecked = false;
            this.rdoPenPolygon.IsChecked = false;
            this.rdoPenDiagramRevision.IsChecked = false;
        }

        /// <summary>
        /// Clears the eraser marker and the line-type button, and hides the three grdD sub-panels.
        /// </summary>
        public void doIsSimpleSelectingMode()
        {
            this.rdoFuncEraser.IsThreeState = false;
            this.rdoFuncLineType.IsChecked = false;

            this.grdDA.Visibility = Visibility.Hidden;
            this.grdDB.Visibility = Visibility.Hidden;

            this.grdDC.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Updates the menu for an eraser size or type given as a string. Values other than "4"
        /// clear the pen markers and the free-pen button, and "4" may instead open the line panel.
        /// A matching value checks its eraser radio button. Any unmatched string falls to the
        /// default branch.
        /// </summary>
        public void rtbPenCheckedFalse(string erase_type)
        {
            if (erase_type != "4")
            {
                this.rdoFuncPenNormal.IsThreeState = false;
                this.rdoFuncPenPressure.IsThreeState = false;
                this.rdoFuncPenHighlight.IsThreeState = false;

                this.rdoPenFree.IsChecked = false;
            }
            else
            {
                // For "4", the sbLeft5 storyboard plays only when both the free-pen and line-type
                // buttons are exactly false, not null.
                if (this.rdoPenFree.IsChecked == false && this.rdoFuncLineType.IsChecked == false)
                {

                    myStoryboardTmp = (Storyboard)this.Resources["sbLeft5"];
                    myStoryboardTmp.Begin(this);

                }
            }

            // "0.5", "1", "1.5", "2" and "4" each check their own eraser button. While the eraser
            // function is checked, each of them also marks it and brings the grdDB panel forward
            // in place of grdDA/grdDC.
            switch (erase_type)
            {
                case "0.5":
                    this.rdoEraserNormalHalf.IsChecked = true;
                    if (this.rdoFuncEraser.IsChecked == true)
                    {
                        this.rdoFuncEraser.IsThreeState = true;
                        // The panel swap happens only when grdDA or grdDC is currently visible, so
                        // a state where they are already hidden is left alone.
                        if (this.grdDA.IsVisible || this.grdDC.IsVisible)
                        {
                            this.grdDB.Visibility = Visibility.Visible;
                            this.grdDA.Visibility = Visibility.Hidden;
                            this.grdDC.Visibility = Visibility.Hidden;
                        }
                    }
                    break;

                case "1":
                    this.rdoEraserNormal.IsChecked = true;
                    if (this.rdoFuncEraser.IsChecked == true)
                    {
                        this.rdoFuncEraser.IsThreeState = true;
                        if (this.grdDA.IsVisible || this.grdDC.IsVisible)
                        {
                            this.grdDB.Visibility = Visibility.Visible;
                            this.grdDA.Visibility = Visibility.Hidden;
                            this.grdDC.Visibility = Visibility.Hidden;

                        }
                    }
                    break;

                case "1.5":
                    this.rdoEraserNormalDouble.IsChecked = true;
                    if (this.rdoFuncEraser.IsChecked == true)
                    {
                        this.rdoFuncEraser.IsThreeState = true;
                        if (this.grdDA.IsVisible || this.grdDC.IsVisible)
                        {
                            this.grdDB.Visibility = Visibility.Visible;
                            this.grdDA.Visibility = Visibility.Hidden;
                            this.grdDC.Visibility = Visibility.Hidden;
                        }
                    }
                    break;

                case "2":
                    this.rdoEraserObject.IsChecked = true;
                    if (this.rdoFuncEraser.IsChecked == true)
                    {
                        this.rdoFuncEraser.IsThreeState = true;
                        if (this.grdDA.IsVisible || this.grdDC.IsVisible)
                        {
                            this.grdDB.Visibility = Visibility.Visible;
                            this.grdDA.Visibility = Visibility.Hidden;
                            this.grdDC.Visibility = Visibility.Hidden;
                        }
                    }
                    break;

                case "4":
                    this.rdoEraserSelect.IsChecked = true;
                    if (this.rdoFuncEraser.IsChecked == true)
                    {
                        this.rdoFuncEraser.IsThreeState = true;
                        if (this.grdDA.IsVisible || this.grdDC.IsVisible)
                        {
                            this.grdDB.Visibility = Visibility.Visible;
                            this.grdDA.Visibility = Visibility.Hidden;
                            this.grdDC.Visibility = Visibility.Hidden;
                        }
                    }
                    break;

                default:
                    // For example, "0" clears the pen markers in the first step, and in Ink mode
                    // setBrushType then marks the current brush again.
                    if (PenTouchCommon.RegHelperCom.Instance.EditingMode == System.Windows.Controls.InkCanvasEditingMode.Ink)
                    {
                        this.setBrushType(PenTouchCommon.RegHelperCom.MainPaletteBrushType);
                    }
                    break;
            }
        }



        /// <summary>
        /// Switches the enabled print controls, the mode storyboard and the pen/eraser menu state
        /// for NORMAL, BOARD or PRESENTATION. Any other value changes nothing.
        /// </summary>
        public void SetBoardMode(PenTouchCommon.MYBOARD_MODE mYBOARD_MODE)
        {
            switch (mYBOARD_MODE)
            {
                case PenTouchCommon.MYBOARD_MODE.NORMAL:
                    {
                        // NORMAL and PRESENTATION disable every print control, including
                        // btnPrinters.
                        this.btnPrinters.IsEnabled = false;
                        this.rdoPrintSave.IsEnabled = false;
                        this.rdoPrintOrigin.IsEnabled = false;
                        this.btnPrintPageSaveOne.IsEnabled = false;
                        this.btnPrintPageSaveAll.IsEnabled = false;
                        this.btnPrintPageOriOne.IsEnabled = false;
                        this.btnPrintPageOriAll.IsEnabled = false;

                        myStoryboardTmp = (Storyboard)this.Resources["sbModeWindows"];
                        myStoryboardTmp.Begin(this);

                        this.rdoFuncPenNormal.IsThreeState = false;
                        this.rdoFuncPenPressure.IsThreeState = false;
                        this.rdoFuncPenHighlight.IsThreeState = false;

                        // NORMAL clears the pen markers, the eraser selection, the document, open
                        // and line-type buttons and the colour/thickness selection, then hides
                        // grdD.
                        this.eraseSelOff();

                        this.rdoFuncDocument.IsChecked = false;
                        this.rdoFunctionOpen.IsChecked = false;
                        this.rdoFuncLineType.IsChecked = false;
                        this.noSelectPenColorAndThickness();

                        this.rdoPenEraseMenu.IsChecked = false;

                        this.grdD.Visibility = Visibility.Hidden;


                        this.rdoPenEraseMenu.IsChecked = false;
                        this.sbWingOff();
                        break;
                    }
                case PenTouchCommon.MYBOARD_MODE.BOARD:
                    {
                        // BOARD re-enables the save and original print controls, but btnPrinters
                        // is left in whatever state it had.
                        this.rdoPrintSave.IsEnabled = true;
                        this.rdoPrintOrigin.IsEnabled = true;
                        this.btnPrintPageSaveOne.IsEnabled = true;
                        this.btnPrintPageSaveAll.IsEnabled = true;
                        this.btnPrintPageOriOne.IsEnabled = true;
                        this.btnPrintPageOriAll.IsEnabled = true;

                        this.rdoPenEraseMenu.IsChecked = true;

                        myStoryboardTmp = (Storyboard)this.Resources["sbModeBoard"];
                        myStoryboardTmp.Begin(this);

                        // Any brush other than the three pen types is treated as a line type, so
                        // the line panel opens and its button is checked.
                        if (PenTouchCommon.RegHelperCom.MainPaletteBrushType != ValdeFen.MyBrushTypes.Normal &&
                            PenTouchCommon.RegHelperCom.MainPaletteBrushType != ValdeFen.MyBrushTypes.Pressure &&
                            PenTouchCommon.RegHelperCom.MainPaletteBrushType != ValdeFen.MyBrushTypes.Highlighter)
                        {
                            myStoryboardTmp = (Storyboard)this.Resources["sbLeft5"];
                            myStoryboardTmp.Begin(this);
                            this.rdoFuncLineType.IsChecked = true;
                        }

                        // Only the expanded modes (3 right, 2 left) are re-applied. Collapsed
                        // modes 1 and 4 keep their current layout.
                        if (this.AlignMode == 3)
                        {
                            this.showRightAlign();
                        }
                        else if (this.AlignMode == 2)
                        {
                            this.showLeftAlign();

                        }

                        // The erase menu is checked again after the align calls, which run the
                        // owner's f6MaxClickedCallback.
                        this.rdoPenEraseMenu.IsChecked = true;


                        break;
                    }
                case PenTouchCommon.MYBOARD_MODE.PRESENTATION:
                    {
                        this.btnPrinters.IsEnabled = false;
                        this.rdoPrintSave.IsEnabled = false;
                        this.rdoPrintOrigin.IsEnabled = false;
                        this.btnPrintPageSaveOne.IsEnabled = false;
                        this.btnPrintPageSaveAll.IsEnabled = false;
                        this.btnPrintPageOriOne.IsEnabled = false;
                        this.btnPrintPageOriAll.IsEnabled = false;

                        this.rdoPenEraseMenu.IsChecked = true;

                        myStoryboardTmp = (Storyboard)this.Resources["sbModePresentation"];
                        myStoryboardTmp.Begin(this);

                        this.rdoPenEraseMenu.IsChecked = true;

                        break;
                    }
            }
        }

        /// <summary>
        /// Holds 1 (right collapsed), 2 (left expanded), 3 (right expanded) or 4 (left collapsed).
        /// Nothing in this class checks the range, so callers of setAlignMode can store any int.
        /// </summary>
        private int AlignMode
        {
            get
            {
                return this.m_AlignMode;
            }
            set
            {
                this.m_AlignMode = value;
            }
        }

        /// <summary>
        /// Applies a colour picked in the custom picker to the local DrawingAttributes and sends it
        /// through PenColorCmd.
        /// </summary>
        private void customColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
            this.DrawingAttributes.Color = e.NewValue;

            // IsOnCustomColor is true only while PenColorCmd runs, so the command's handlers can
            // tell a custom-picker colour from others.
            PenTouchCommon.RegHelperCom.Instance.IsOnCustomColor = true;
            ValdeFen.Commands.PenColorCmd.Execute(e.NewValue, this);

            PenTouchCommon.RegHelperCom.Instance.IsOnCustomColor = false;
        }


        /// <summary>
        /// Passes the chosen background colour to the owner through customBgColorCallback. Without
        /// a callback, the change is dropped.
        /// </summary>
        private void BgBoardCmd_Parameter6(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
            if (this.customBgColorCallback != null)
            {
                this.customBgColorCallback(e.NewValue);
            }

        }

        /// <summary>
        /// Marks exactly one of the three pen buttons as active through IsThreeState. Other brush
        /// types leave all three markers as they are.
        /// </summary>
        public void setBrushType(ValdeFen.MyBrushTypes MainPaletteBrushType)
        {
            switch (MainPaletteBrushType)
            {
                case ValdeFen.MyBrushTypes.Normal:
                    this.rdoFuncPenNormal.IsThreeState = true;
                    this.rdoFuncPenPressure.IsThreeState = false;
                    this.rdoFuncPenHighlight.IsThreeState = false;

                    break;

                case ValdeFen.MyBrushTypes.Pressure:
                    this.rdoFuncPenNormal.IsThreeState = false;
                    this.rdoFuncPenPressure.IsThreeState = true;
                    this.rdoFuncPenHighlight.IsThreeState = false;

                    break;

                case ValdeFen.MyBrushTypes.Highlighter:
                    this.rdoFuncPenNormal.IsThreeState = false;
                    this.rdoFuncPenPressure.IsThreeState = false;
                    this.rdoFuncPenHighlight.IsThreeState = true;

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The as cast returns null if grdLayoutRoot's RenderTransform is a single transform rather
        /// than a group.
        /// </summary>
        public TransformGroup getLayoutRootRendertransform()
        {
            return this.grdLayoutRoot.RenderTransform as TransformGroup;
        }

        #region fix for Window 8 bug
        // Window8では、IsVisibleが即時反映されないので、ダミーを作る。

        public void window8bugfixFocus()
        {

            // The first visible element in this order gets focus: writing-mode image, presentation
            // image, window-mode image, then btnF6. If none is visible, focus stays where it was.
            if (this.imgLeft_writingmode.IsVisible)
            {
                this.imgLeft_writingmode.Focus();
            }
            else if (this.imgLeft_ptmode.IsVisible)
            {
                this.imgLeft_ptmode.Focus();
            }
            else if (this.imgLeft_windowmode.IsVisible)
            {
                this.imgLeft_windowmode.Focus();
            }
            else if (this.btnF6.IsVisible)
            {
                this.btnF6.Focus();

            }
        }

        #endregion
    }
}
