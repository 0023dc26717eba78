/*
 * Keeps a menu palette's pen, eraser and UC controls in step with the shared RegHelperCom state
 * and with action numbers sent from the main side. Instance_Main_to_A03 turns an incoming number
 * into state flags and button enablement, and setUClassMSG sends messages back through
 * EventCommon, sometimes checking first that the agent process is running. Pen click handlers
 * write an editing mode and brush type into RegHelperCom and then call changePenState, which
 * registers onChangePenState_F as the pen-state callback and either runs one of the three
 * changeStateAndStroyboard methods or checks a shape button. The grids grdDA, grdDB and grdDC are
 * swapped as alternate sub-panels, and a button's IsThreeState flag, set once its mode is active,
 * decides whether a later click toggles its panel. Several steps are deferred by one-shot
 * DispatcherTimers of ShortDelayMs, and outside listeners are reached through handler delegates
 * that are null-checked before each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;

using System.Diagnostics;


using System.Windows.Threading;

using Microsoft.Win32;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

using PowerInkLib;


using PenTouchCommon;


namespace PenTouchA03
{
    public partial class PowerPenA03MainMenu : UserControl
    {
        /// <summary>
        /// Acts only the first time the control becomes visible: isFirstRenderCompleted latches to
        /// true, so later show and hide changes fall through without effect.
        /// </summary>
        void PowerPenA03MainMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (isFirstRenderCompleted == false)
            {
                if ((bool)e.NewValue == true)
                {
                    isFirstRenderCompleted = true;
                    // Null sender and args are fine here because dragThumb_DragCompleted reads
                    // neither and only calls calcSubScale.
                    dragThumb_DragCompleted(null, null);
                }
            }
        }

        /// <summary>
        /// With no subscribers the delegate field is null and nothing is raised.
        /// </summary>
        public void invokeFirstView()
        {
            if (firstViewHandlers != null)
            {
                firstViewHandlers();
            }
        }

        #region イベントプロシージャ
		/// <summary>
		/// The action number arrives as the sender and is converted with Convert.ToInt32, so the
		/// sender must be a boxed number or numeric string. sendBufferCount is reset first, so a
		/// setUClassMSG call made from this handler starts its counter at zero.
		/// </summary>
		private void Instance_Main_to_A03(object sender, System.Windows.RoutedEventArgs e)
        {
            sendBufferCount = 0;

            // A null sender converts to 0, which matches no case below, so the action is ignored.
            int actionNumber = System.Convert.ToInt32(sender);

            // A03からPC側を制御するActionNumber
            if (SendCodeLimit < actionNumber && actionNumber < 200)
            {// 通常の描画モード(等倍)
                // Any value strictly above SendCodeLimit and below 200 is folded to SendCodeLimit
                // itself, so that whole band is handled by whichever case equals that constant.
                actionNumber = SendCodeLimit;
            }
            else if (200 < actionNumber && actionNumber < 300)
            {// 虫メガネ操作
                // 201 through 299 fold to 200; for example 250 takes the case 200 branch. The
                // bounds are exclusive, so 300 keeps its value and matches no case.
                actionNumber = 200;
            }

            // Numbers matching no case leave the UI unchanged.
            switch (actionNumber)
            {
                // |1	ＯＳに対するアクセス許可・禁止|
                case 2:
                {//許可 
                    // Enables all seven UC controls, then sends 30. Because sendBufferCount was
                    // just reset, setUClassMSG raises it to 1, which is not above 1, so the
                    // message goes out without the agent process check.
                    setButtonStateAuthBeforeAfter(true);
                    setUClassMSG(30);
                }
                break;
                case 9:
                {// 禁止
                    // Disables the UC controls, unchecks rdoUCMainMenu and starts the no-selection
                    // storyboard.
                    uclass_end_proc();
                }
                break;
                // |3	フロートパレット表示・非表示|
                case 14:
                    {// フロートパレットの設定
                        // The flag is assigned before SetUCMainLayerdState so that call sees the
                        // new value. chkUCM03.IsThreeState is later read by cases 100 and 200 to
                        // tell whether case 14 is in effect.
                        stateFlag14 = true;
                        chkUCM03.IsThreeState = true;
                        SetUCMainLayerdState();
                        // btnUCM01 and btnUCM04 stay disabled until case 15 enables them again.
                        btnUCM01.IsEnabled = false;
                        btnUCM04.IsEnabled = false;
                    }
                    break;
                case 15:
                    {// フロートパレットの解除
                        // Undoes case 14 in the same order: flag first, then the layered-state
                        // refresh, then the buttons.
                        stateFlag14 = false;
                        chkUCM03.IsThreeState = false;
                        SetUCMainLayerdState();
                        btnUCM01.IsEnabled = true;
                        btnUCM04.IsEnabled = true;
                    }
                    break;
                // |4	マジックペン|
                case 17:
                    {// マジックペンの設定
                        // Cases 17 and 18 only flip stateFlag17; SetUCMainLayerdState then redraws
                        // from the flag, so the flag must be set before it.
                        stateFlag17 = true;
                        SetUCMainLayerdState();
                    }
                    break;
                case 18:
                    {// マジックペンの解除
                        stateFlag17 = false;
                        SetUCMainLayerdState();
                    }
                    break;
                // |9	パソコンのスクリーンセーバーを使う|
                case 80:
                    {//スクリーンセーバー＋ＰＣのスクリーンセーバー
                        // Same pattern with stateFlag80: true for 80, false for 81, each followed
                        // by the refresh.
                        stateFlag80 = true;
                        SetUCMainLayerdState();
                    }
                    break;
                case 81:
                    {//スクリーンセーバー
                        stateFlag80 = false;
                        SetUCMainLayerdState();
                    }
                    break;
                // |10	画面をロックする|
                case 82:
                    {//ロック＋ＰＣのシステムロック
                        // Same pattern with stateFlag82 for cases 82 and 83.
                        stateFlag82 = true;
                        SetUCMainLayerdState();
                    }
                    break;
                case 83:
                    {//ロック
                        stateFlag82 = false;
                        SetUCMainLayerdState();
                    }
                    break;
                // |14	共通レジストリ|
                case 100:
                    {// 通常の描画モード(等倍)
                        // Disables the UC buttons. chkUCM03 is disabled only when it is not in
                        // three-state mode, so while case 14's state is active the check box keeps
                        // its enablement.
                        btnUCM04.IsEnabled = false;
                        btnUCC01.IsEnabled = false;
                        btnUCC02.IsEnabled = false;
                        btnUCC04.IsEnabled = false;
                        if (!chkUCM03.IsThreeState)
                        {
                            chkUCM03.IsEnabled = false;
                        }
                    }
                    break;
                case 200:
                    {//  虫メガネＯＦＦの状態
                        // Reverses case 100, except that btnUCM04 is re-enabled only when chkUCM03
                        // is not three-state. While case 14's state is active the button stays
                        // disabled, and only case 15 enables it again.
                        if (!chkUCM03.IsThreeState)
                        {
                            btnUCM04.IsEnabled = true;
                        }
                        chkUCM03.IsEnabled = true;
                        btnUCC01.IsEnabled = true;
                        btnUCC02.IsEnabled = true;
                        btnUCC04.IsEnabled = true;
                    }
                    break;
            } // switch (actionNumber)
        } // private void Instance_Main_to_A03(object sender, System.Windows.RoutedEventArgs e)

        // ボタン全アクティブ/禁止状態にする
        // allowMSW..ON:表示許可通知、OFF:表示禁止通知
        private void setButtonStateAuthBeforeAfter(bool allowMSW)
        {
            // Grants or revokes all seven controls together. btnUCC00 is included here but not in
            // uclass_end_proc, so ending the UC session leaves btnUCC00 as this method last set
            // it.
            btnUCC00.IsEnabled = allowMSW;
            btnUCM01.IsEnabled = allowMSW;
            chkUCM03.IsEnabled = allowMSW;
            btnUCM04.IsEnabled = allowMSW;
            btnUCC01.IsEnabled = allowMSW;
            btnUCC02.IsEnabled = allowMSW;
            btnUCC04.IsEnabled = allowMSW;
        }
        
        // UCからの操作が終わった時の状態へ
        private void uclass_end_proc()
        {
            // Every UC control except btnUCC00 is disabled.
            btnUCM01.IsEnabled = false;
            chkUCM03.IsEnabled = false;
            btnUCM04.IsEnabled = false;
            btnUCC01.IsEnabled = false;
            btnUCC02.IsEnabled = false;
            btnUCC04.IsEnabled = false;

            rdoUCMainMenu.IsChecked = false;

            // The named storyboard is started through setStrobyBoard after the radio is unchecked.
            setStrobyBoard("sbPenNoSelectEdit");
        }
       
        // 描画モードのメッセージ送信(===UClassAgentを備えているかプロセスの調査含む===)
        private void setUClassMSG(int uclassMSG)
        {
            // Since the last reset, calls alternate: the first call raises the counter to 1 and
            // sends straight away, the second raises it to 2, resets it to 0 and checks the agent
            // process before sending. For example, two calls in a row after Instance_Main_to_A03
            // give a direct send, then a checked send.
            sendBufferCount++;
            if (sendBufferCount > 1)
            {
                sendBufferCount = 0;
                // The agent's process name comes from the registry helper. GetProcessesByName
                // matches process names without the file extension.
                string realAgentName = PenTouchCommon.RegHelperCom.Instance.getUClassAgentName();
                Process[] uclassProcesses = Process.GetProcessesByName(realAgentName);
                // No running agent: nothing is sent for uclassMSG and the UC controls are shut
                // down before returning.
                if (uclassProcesses == null || uclassProcesses.Count() == 0)
                {
                    // UCエージェントが存在しないので友人状態へ
                    if (RegHelperCom.IsUClassUsed)
                    {// ユーザーの許可が下りているとき

                        // Sends 9, the same number Instance_Main_to_A03 treats as the end of UC
                        // access, and only when the registry marks UC use as allowed.
                        EventCommon.Instance.toMain(9);
                    }
                    uclass_end_proc();
                    bool? chkTmp = rdoUCMainMenu.IsChecked;
                    // GetValueOrDefault is true only for a checked value, so false and
                    // indeterminate (null) leave the radio alone.
                    if (chkTmp.GetValueOrDefault() && chkTmp.HasValue)
                    {
                        rdoUCMainMenu.IsChecked = false;
                    }
                    return;
                }
                else
                {// realAgentNameのプロセスを取得

                    if (uclassProcesses.Count() == 0)
                    {// プロセスが見つからなかつた時のみ
                        string procName;
                        procName = realAgentName;

                        // Names longer than eight characters are cut to their first six characters
                        // plus "~1", and the lookup is repeated with that name; for example a
                        // twelve-character name becomes six characters followed by "~1".
                        if (8 < procName.Length)
                        {
                            procName = procName.Substring(0, 6) + "~1";
                            uclassProcesses = Process.GetProcessesByName(procName);
                            if (uclassProcesses == null || uclassProcesses.Count() == 0)
                            {
                                uclass_end_proc();
                                bool? chkTmp2 = rdoUCMainMenu.IsChecked;
                                if (chkTmp2.GetValueOrDefault() && chkTmp2.HasValue)
                                {
                                    rdoUCMainMenu.IsChecked = false;
                                }
                                return;
                            }
                        }
                    }
                }
            }

            // Reached when no check was due or a matching agent process was found.
            EventCommon.Instance.toMain(uclassMSG);
        }
        #endregion

        void FloatingMainBottomMenu2013_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            #region フローティングパレットの表示/非表示
            // Runs only when the bottom menu becomes visible and the registry helper exists. The
            // pen state is re-applied without forcing, so it is skipped until loading completes,
            // and not at all in presentation mode or while capture is on.
            if ((bool)e.NewValue == true && PenTouchCommon.RegHelperCom.Instance != null)
            {
                // フリーハンドペンで、簡易キャプチャをしていないとき

                if ((PenTouchCommon.RegHelperCom.Instance.CurrentWindowMode != MYBOARD_MODE.PRESENTATION) &&
                    (!RegHelperCom.bCapture))
                    changePenState(false);

                bool? chk = this.rdoFuncLineType.IsChecked;
                // If the line-type radio is already checked, the sbLeft5 storyboard starts at
                // once; otherwise the check is repeated after a short delay.
                if (chk.GetValueOrDefault() && chk.HasValue)
                {
                    myStoryboardTmp = (Storyboard)this.Resources["sbLeft5"];
                    myStoryboardTmp.Begin(this);
                }
                else
                {
                    // A new timer is made on each show. Its tick re-reads rdoFuncLineType, so the
                    // storyboard still starts if the radio becomes checked during the delay.
                    DispatcherTimer tmpTimer = new DispatcherTimer();
                    tmpTimer.Tick += tmpTimer_Tick;
                    tmpTimer.Interval = TimeSpan.FromMilliseconds(ShortDelayMs);
                    tmpTimer.Start();
                }
            }
            #endregion
        }

        void tmpTimer_Tick(object sender, EventArgs e)
        {
            #region アニメーション設定遅延用
            DispatcherTimer timer = sender as DispatcherTimer;
            // Stopping on the first tick makes the timer one-shot. The as-cast means the sender
            // must be a DispatcherTimer.
            timer.Stop();
            timer = null;
            bool? chk = this.rdoFuncLineType.IsChecked;
            if (chk.GetValueOrDefault() && chk.HasValue)
            {
                myStoryboardTmp = (Storyboard)this.Resources["sbLeft5"];
                myStoryboardTmp.Begin(this);
            }
            #endregion
        }

        #region ペン状態の変更
        /// <summary>
        /// Skips everything until loading completes, unless bForce is true. The callback is
        /// registered on every call, before the editing-mode test. Only Ink and InkAndGesture modes
        /// update the buttons: the three freehand brush types run their changeStateAndStroyboard
        /// method and return, shape types check their radio and clear the eraser, and other types
        /// change nothing.
        /// </summary>
        public void changePenState(bool bForce = false)
        {
            if(PenTouchCommon.RegHelperCom.Instance != null)
            {
                // For example, during startup with isLoadCompleted false, changePenState() returns
                // here but changePenState(true) goes on.
                if (!bForce && !PenTouchCommon.RegHelperCom.Instance.isLoadCompleted)
                {
                    return;
                }
                // onChangePenState_F is handed to CallBackCom even when the editing mode is
                // neither Ink nor InkAndGesture.
                PenTouchCommon.CallBackCom.OnChangePenState(new PenTouchCommon.CallBackCom.OnChangePenStateHandler(onChangePenState_F));

                if (PenTouchCommon.RegHelperCom.Instance.EditingMode == InkCanvasEditingMode.Ink
                || PenTouchCommon.RegHelperCom.Instance.EditingMode == InkCanvasEditingMode.InkAndGesture)
                {
				    switch (PenTouchCommon.RegHelperCom.MainPaletteBrushType)
                    {
                        case ValdeFen.MyBrushTypes.NATIVE_NORMAL:
                            changeStateAndStroyboard1();
                            return;
                        case ValdeFen.MyBrushTypes.NATIVE_PRESSURESENS:
                            changeStateAndStroyboard2();
                            return;
                        case ValdeFen.MyBrushTypes.BALL_HIGH_LIGHT:
                            changeStateAndStroyboard3();
                            return;
                    }
                    // Reached only for brush types the first switch did not handle.
                    // BALL_HORIZONTAL and BALL_HORIZONTAL2 share one button.
                    switch (PenTouchCommon.RegHelperCom.MainPaletteBrushType)
                    {
                        // 矩形
                        case ValdeFen.MyBrushTypes.BALL_RECTANGLE:
                            this.rdoPenRectangle.IsChecked = true;
                            eraseSelOff();
                            break;
                        // 楕円形
                        case ValdeFen.MyBrushTypes.BALL_ELLIPSE:
                            this.rdoPenEllipse.IsChecked = true;
                            eraseSelOff();
                            break;
                        // 指し棒
                        case ValdeFen.MyBrushTypes.BALL_INDICATE:
                            this.rdoPenIndicate.IsChecked = true;
                            eraseSelOff();
                            break;
                        // 水平線
                        case ValdeFen.MyBrushTypes.BALL_HORIZONTAL:
                        case ValdeFen.MyBrushTypes.BALL_HORIZONTAL2:
                            this.rdoPenHorizontal.IsChecked = true;
                            eraseSelOff();
                            break;
		                // 直線
                        case ValdeFen.MyBrushTypes.BALL_STRAIT:
                            this.rdoPenStrait.IsChecked = true;
                            eraseSelOff();
                            break;
		                // 波線
                        case ValdeFen.MyBrushTypes.BALL_WAVE:
                            this.rdoPenWave.IsChecked = true;
                            eraseSelOff();
                            break;
		                // 三角形
                        case ValdeFen.MyBrushTypes.BALL_TRIANGLE:
                            this.rdoPenTriangle.IsChecked = true;
                            eraseSelOff();
                            break;
		                // 直角三角形
                        case ValdeFen.MyBrushTypes.BALL_RIGHT_ANGLE_TRIANGLE:
                            this.rdoPenRightAngleTriangle.IsChecked = true;
                            eraseSelOff();
                            break;
		                // 多角形
                        case ValdeFen.MyBrushTypes.BALL_POLYGON:
                            this.rdoPenPolygon.IsChecked = true;
                            eraseSelOff();
                            break;
		                // 図形修正
                        case ValdeFen.MyBrushTypes.BALL_DIAGRAM_REVISION:
                            this.rdoPenDiagramRevision.IsChecked = true;
                            eraseSelOff();
                            break;
		                // 点線
                        case ValdeFen.MyBrushTypes.DOTTED_LINE:
                            this.rdoPenDottedLine.IsChecked = true;
                            eraseSelOff();
                            break;
                    }
                }
            }
        }

        void onChangePenState_F(int i)
        {
            // Values 1 to 3 select normal, pressure or highlight. Each then resets the menu to the
            // no-selection storyboard and unchecks the document, function and UC radios when grdDA
            // is hidden or grdDB is shown. Value 4 only checks the line-type radio, and any other
            // value is ignored.
            if (i == 1)
            {
                changeStateAndStroyboard1();
                // This test runs after changeStateAndStroyboard1, so the grdDB-to-grdDA swap made
                // by its eraseSelOff calls is already in place.
                if (this.grdDA.Visibility != Visibility.Visible || this.grdDB.Visibility == Visibility.Visible)
                {
                    myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                    myStoryboardTmp.Begin(this);
                    this.rdoFuncDocument.IsChecked = false;
                    this.rdoFunctionOpen.IsChecked = false;
                    this.rdoUCMainMenu.IsChecked = false;
                }
            }
            else if (i == 2)
            {
                changeStateAndStroyboard2();
                if (this.grdDA.Visibility != Visibility.Visible || this.grdDB.Visibility == Visibility.Visible)
                {
                    myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                    myStoryboardTmp.Begin(this);
                    this.rdoFuncDocument.IsChecked = false;
                    this.rdoFunctionOpen.IsChecked = false;
                    this.rdoUCMainMenu.IsChecked = false;
                }
            }
            else if (i == 3)
            {
                changeStateAndStroyboard3();
                if (this.grdDA.Visibility != Visibility.Visible || this.grdDB.Visibility == Visibility.Visible)
                {
                    myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                    myStoryboardTmp.Begin(this);
                    this.rdoFuncDocument.IsChecked = false;
                    this.rdoFunctionOpen.IsChecked = false;
                    this.rdoUCMainMenu.IsChecked = false;
                }
            }
            else if (i == 4)
                rdoFuncLineType.IsChecked = true;
        }
        #endregion

        #region ペン状態切り替え用
        private void noSelectPenColorAndThickness()
        {
            // Unchecks every color and thickness radio, so no color or thickness stays selected.
            this.rdoColorBlack.IsChecked = false;
            this.rdoColorWhite.IsChecked = false;
            this.rdoColorSelect.IsChecked = false;

            this.rdoColorBlue.IsChecked = false;
            this.rdoColorRed.IsChecked = false;
            this.rdoColorYellow.IsChecked = false;

            this.rdoColorSelect.IsChecked = false;

            this.rdoThickness1.IsChecked = false;
            this.rdoThickness2.IsChecked = false;
            this.rdoThickness3.IsChecked = false;
            this.rdoThickness4.IsChecked = false;
            this.rdoThickness5.IsChecked = false;
            this.rdoThickness6.IsChecked = false;
        }

        public void changeStateAndStroyboard1()
        {
            // フリーハンドへ描画モード切替
            this.rdoPenFree.IsChecked = true;

            // The pen-type radio and the line-type uncheck change only while grdDC is not visible;
            // rdoPenFree is checked in either case.
            if (!grdDC.IsVisible)
            {
                this.rdoFuncPenNormal.IsChecked = true;
                this.rdoFuncLineType.IsChecked = false;
            }

            // eraseSelOff runs before latestPenBrushHandlers and again after it, so any eraser selection
            // re-set by the handler is cleared before returning.
            eraseSelOff();

            // The handler receives 1 for normal; the pressure and highlight methods pass 2 and 3.
            if (latestPenBrushHandlers != null)
            {
                latestPenBrushHandlers(1);
            }

            // Only the active pen button is made three-state. The pen _Click handlers read this
            // flag to tell a repeat click, which toggles the panel, from a first selection.
            this.rdoFuncPenNormal.IsThreeState = true;
            this.rdoFuncPenPressure.IsThreeState = false;
            this.rdoFuncPenHighlight.IsThreeState = false;

            eraseSelOff();
        }

        private void eraseSelOff()
        {
            // Clearing the eraser's three-state flag makes the next eraser click count as a first
            // selection in rdoFuncEraser_Click and rdoFuncEraser_Checked.
            this.rdoFuncEraser.IsThreeState = false;
            this.rdoFuncEraser.IsChecked = false;
            this.rdoEraserNormal.IsChecked = false;
            this.rdoEraserNormalHalf.IsChecked = false;
            this.rdoEraserNormalDouble.IsChecked = false;
            this.rdoEraserObject.IsChecked = false;
            this.rdoEraserSelect.IsChecked = false;

            // If the grdDB panel is showing, it is swapped for grdDA, so leaving the eraser always
            // brings back the grdDA panel.
            if (this.grdDB.IsVisible)
            {
                this.grdDB.Visibility = Visibility.Collapsed;
                this.grdDA.Visibility = Visibility.Visible;
            }
        }

        public void changeStateAndStroyboard2()
        {
            // 筆圧へ描画モード切替
            this.rdoPenFree.IsChecked = true;

            // Follows changeStateAndStroyboard1, but checks the pressure radio and passes 2 to
            // latestPenBrushHandlers.
            if (!grdDC.IsVisible)
            {
                this.rdoFuncPenPressure.IsChecked = true;
                this.rdoFuncLineType.IsChecked = false;
            }

            eraseSelOff();

            if (latestPenBrushHandlers != null)
            {
                latestPenBrushHandlers(2);
            }

			// ペン設定
			if (PenTouchCommon.RegHelperCom.Instance.EditingMode == InkCanvasEditingMode.Ink)
			{
				// 元々ハイライトモードだとここで描画モードが切り替わるので、処理しない
                bool? chk = this.rdoUCMainMenu.IsChecked;
                // True only when rdoUCMainMenu is explicitly unchecked; an indeterminate (null)
                // value skips the menu reset.
                if (!chk.GetValueOrDefault() && chk.HasValue)
                {
                    if (this.grdDA.Visibility != Visibility.Visible || this.grdDB.Visibility == Visibility.Visible)
                    {
                        myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                        myStoryboardTmp.Begin(this);
                        this.rdoFuncDocument.IsChecked = false;
                        this.rdoFunctionOpen.IsChecked = false;
                        this.rdoUCMainMenu.IsChecked = false;
                    }
                }
			}
            this.rdoFuncPenNormal.IsThreeState = false;
            // Makes pressure the only three-state pen button, so a repeat pressure click toggles
            // the panel.
            this.rdoFuncPenPressure.IsThreeState = true;
            this.rdoFuncPenHighlight.IsThreeState = false;

            eraseSelOff();
        }

        public void changeStateAndStroyboard3()
        {
            // ハイライトへ描画モード切替
            this.rdoPenFree.IsChecked = true;

            // Mirrors changeStateAndStroyboard2, but for highlight, passing 3 to
            // latestPenBrushHandlers.
            if (!grdDC.IsVisible)
            {
                this.rdoFuncPenHighlight.IsChecked = true;
                this.rdoFuncLineType.IsChecked = false;
            }

            eraseSelOff();

            if (latestPenBrushHandlers != null)
            {
                latestPenBrushHandlers(3);
            }

			// ペン設定
			if (PenTouchCommon.RegHelperCom.Instance.EditingMode == InkCanvasEditingMode.Ink)
			{
				// 元々ハイライトモードだとここで描画モードが切り替わるので、処理しない
                bool? chk = this.rdoUCMainMenu.IsChecked;
                // As in changeStateAndStroyboard2, a null check state on rdoUCMainMenu skips the
                // reset.
                if (!chk.GetValueOrDefault() && chk.HasValue)
                {
                    if (this.grdDA.Visibility != Visibility.Visible || this.grdDB.Visibility == Visibility.Visible)
                    {
                        myStoryboardTmp = (Storyboard)this.Resources["sbPenNoSelectEdit"];
                        myStoryboardTmp.Begin(this);
						this.rdoFuncDocument.IsChecked = false;
                        this.rdoFunctionOpen.IsChecked = false;
                        this.rdoUCMainMenu.IsChecked = false;
                    }
                }
			}
            this.rdoFuncPenNormal.IsThreeState = false;
            this.rdoFuncPenPressure.IsThreeState = false;
            this.rdoFuncPenHighlight.IsThreeState = true;

            eraseSelOff();
        }
		private void rdoFuncLineType_Unchecked(object sender, RoutedEventArgs e)
		{
            // Listeners are told that the pen-type buttons are deactivated (false) whenever the
            // line-type radio is unchecked.
            if (penTypeBtnActivateHandlers != null)
            {
                penTypeBtnActivateHandlers(false);
            }
		}
        #endregion


        #region ツールチップが外れたときの処理
        private void radioButton_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            if (tooltipStartHandlers != null)
            {
                // The menu control itself, not the button, is passed as the sender, so listeners
                // see one source for every tooltip.
                tooltipStartHandlers(this, e);
            }
        }
        private void radioButton_ToolTipClosing(object sender, ToolTipEventArgs e)
        {
            if (tooltipEndHandlers != null)
            {
                tooltipEndHandlers(this, e);
            }
        }

        /// <summary>
        /// Walks the panel tree recursively, subscribing both tooltip handlers on each
        /// FrameworkElement child. It descends into nested Panels, and into UserControl or Expander
        /// content only when that content is a Grid. Calling it twice on the same panel subscribes
        /// twice, so each tooltip event would reach listeners twice.
        /// </summary>
        private void UseTooltipEvent(Panel pnl)
        {
            foreach (UIElement v in pnl.Children)
            {
                if ((v is FrameworkElement))
                {
                    ((FrameworkElement)v).ToolTipClosing += new ToolTipEventHandler(radioButton_ToolTipClosing);
                    ((FrameworkElement)v).ToolTipOpening += new ToolTipEventHandler(radioButton_ToolTipOpening);
                }
                // A Panel child is both subscribed above and searched here, because the
                // FrameworkElement test comes first.
                if (v is Panel)
                {
                    UseTooltipEvent((Panel)v);
                }
                else if (v is UserControl)
                {
                    if (((UserControl)v).Content is Grid)
                        UseTooltipEvent((Grid)((UserControl)v).Content);
                }
                else if (v is Expander)
                {
                    if (((Expander)v).Content is Grid)
                        UseTooltipEvent((Grid)((Expander)v).Content);
                }
            }
        }

        /// <summary>
        /// Raised first when the close button is clicked, before the application is asked to close.
        /// </summary>
        public event Action RemoveHookProcedureInvoke;

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (RemoveHookProcedureInvoke != null)
            {
                RemoveHookProcedureInvoke();
            }
            // Setting ShutdownMode.OnMainWindowClose makes closing the main window end the
            // application; this is skipped once shutdown has begun.
            if (!Environment.HasShutdownStarted)
            {
                Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            }
            try
            {
                // Either exception from closing is ignored, so the click ends without an error.
                Application.Current.MainWindow.Close();
            }
            catch (System.InvalidOperationException) { }
            catch (System.NullReferenceException) { }
        }
        #endregion
        #region ペン情報変更処理
        private void rdoFuncPenHighlight_Click(object sender, RoutedEventArgs e)
        {
            bool bdefineThree = false;
            // The flag is captured before changePenState, because that call reaches
            // changeStateAndStroyboard3, which sets it to true. A true value therefore means
            // highlight was already the active pen.
            bdefineThree = this.rdoFuncPenHighlight.IsThreeState;
            PenTouchCommon.RegHelperCom.Instance.EditingMode = InkCanvasEditingMode.Ink;
            PenTouchCommon.RegHelperCom.MainPaletteBrushType = ValdeFen.MyBrushTypes.BALL_HIGH_LIGHT;
            changePenState();

            // On a repeat click, grdDA is toggled: shown if hidden, otherwise all three grids are
            // collapsed. On a first selection, grdDA replaces grdDB or grdDC if either is showing.
            // For example, clicking highlight twice while grdDA shows collapses every panel.
            if (bdefineThree)
            {
                if (!this.grdDA.IsVisible)
                {
                    this.grdDA.Visibility = Visibility.Visible;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.grdDA.Visibility = Visibility.Collapsed;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (this.grdDB.IsVisible ||
                    this.grdDC.IsVisible)
                {
                    this.grdDA.Visibility = Visibility.Visible;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
            }
        }
        //フリーハンドへ描画モード切替
        private void rdoFuncPenNormal_Click(object sender, RoutedEventArgs e)
        {
            bool bdefineThree = false;
            // Same steps as the highlight handler, with NATIVE_NORMAL; the flag is read before
            // changePenState sets it through changeStateAndStroyboard1.
            bdefineThree = this.rdoFuncPenNormal.IsThreeState;
            PenTouchCommon.RegHelperCom.Instance.EditingMode = InkCanvasEditingMode.Ink;
            PenTouchCommon.RegHelperCom.MainPaletteBrushType = ValdeFen.MyBrushTypes.NATIVE_NORMAL;
            changePenState();

            if (bdefineThree)
            {
                if (!this.grdDA.IsVisible)
                {
                    this.grdDA.Visibility = Visibility.Visible;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.grdDA.Visibility = Visibility.Collapsed;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (this.grdDB.IsVisible ||
                    this.grdDC.IsVisible)
                {
                    this.grdDA.Visibility = Visibility.Visible;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
            }
        }
        //筆圧へ描画モード切替
        private void rdoFuncPenPressure_Click(object sender, RoutedEventArgs e)
        {
            bool bdefineThree = false;
            // Same steps as the highlight handler, with NATIVE_PRESSURESENS, using the flag that
            // changeStateAndStroyboard2 sets.
            bdefineThree = this.rdoFuncPenPressure.IsThreeState;
            PenTouchCommon.RegHelperCom.Instance.EditingMode = InkCanvasEditingMode.Ink;
            PenTouchCommon.RegHelperCom.MainPaletteBrushType = ValdeFen.MyBrushTypes.NATIVE_PRESSURESENS;
            changePenState();

            if (bdefineThree)
            {
                if (!this.grdDA.IsVisible)
                {
                    this.grdDA.Visibility = Visibility.Visible;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.grdDA.Visibility = Visibility.Collapsed;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (this.grdDB.IsVisible ||
                    this.grdDC.IsVisible)
                {
                    this.grdDA.Visibility = Visibility.Visible;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// preSelectedStrokeAndObjectRemoveHandlers runs first, so the editing mode read below reflects whatever that handler
        /// set.
        /// </summary>
        private void rdoFuncEraser_Checked(object sender, RoutedEventArgs e)
        {
            if (preSelectedStrokeAndObjectRemoveHandlers != null)
            {
                preSelectedStrokeAndObjectRemoveHandlers();
            }

			// Records whether the mode was InkAndGesture after the pre-selection handler ran,
			// because that value decides below whether the delayed step runs.
			bool beraseChange = false;
			if (PenTouchCommon.RegHelperCom.Instance.EditingMode == InkCanvasEditingMode.InkAndGesture)
				beraseChange = true;

            //Storyboard 説明ペンバー用
            myStoryboardTmp = (Storyboard)this.Resources["sbLeft6"];
            myStoryboardTmp.Begin(this);

            // Listeners are notified after the sbLeft6 storyboard has started.
            if (isEraserProcessFalseHandlers != null)
            {
                isEraserProcessFalseHandlers();
            }

			// The delayed step runs when the mode was InkAndGesture or the eraser is not yet
			// three-state. For example, the first eraser check after a pen comes after eraseSelOff
			// cleared the flag, so the timer starts. WPF raises a toggle button's Checked before
			// its Click, so setting the flag only after the delay lets rdoFuncEraser_Click for the
			// same click still read false.
			if (beraseChange || !rdoFuncEraser.IsThreeState)
			{
				DispatcherTimer tmpEraserCheckTimer = new DispatcherTimer();
				tmpEraserCheckTimer.Tick += tmpEraserCheckTimer_Tick;
				tmpEraserCheckTimer.Interval = TimeSpan.FromMilliseconds(ShortDelayMs);
				tmpEraserCheckTimer.Start();
			}
        }

        void tmpEraserCheckTimer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            // Unsubscribing and stopping on the first tick makes the timer one-shot.
            timer.Tick -= tmpEraserCheckTimer_Tick;
            timer.Stop();
            timer = null;

            Action act = new Action(
            () =>
                {
                    // From now on a repeat eraser click toggles grdDB instead of selecting it
                    // again.
                    rdoFuncEraser.IsThreeState = true;
                    if (this.grdDA.IsVisible || this.grdDC.IsVisible)
                    {
                        this.grdDB.Visibility = Visibility.Visible;
                        this.grdDA.Visibility = Visibility.Collapsed;
                        this.grdDC.Visibility = Visibility.Collapsed;
                    }
                    return;
                });

            // The tick already runs on the dispatcher thread, so Invoke runs the action at once.
            Dispatcher.Invoke(act, null);
        }

        private void rdoColorSelect_Click(object sender, RoutedEventArgs e)
        {
            // Both the color-select click and the rainbow background click flush all strokes
            // through the same handler.
            if (flushStrokesAllHandlers != null)
            {
                flushStrokesAllHandlers();
            }
        }
        private void btnBGBoardRainbow_Click(object sender, RoutedEventArgs e)
        {
            if (flushStrokesAllHandlers != null)
            {
                flushStrokesAllHandlers();
            }
        }
        #endregion

        private void chkHidePanel_Click(object sender, RoutedEventArgs e)
        {
            checkHidePanel();
        }
        internal void checkHidePanel()
        {
            // When grdBA is visible, the wing is closed and the document radio unchecked.
            // Otherwise nothing happens unless auto-hide is on, and then the wing closes only if
            // the function radio is checked.
            if (this.grdBA.IsVisible == true)
            {
                sbWingOff();
                this.rdoFuncDocument.IsChecked = false;
            }
            else
            {
                if (PenTouchCommon.RegHelperCom.Instance.IsMainMenuAutoHide)
                {
                    bool? chk = rdoFunctionOpen.IsChecked;
                    if (chk.GetValueOrDefault() && chk.HasValue)
                    {
                        sbWingOff();
                        this.rdoFunctionOpen.IsChecked = false;
                    }
                    // Width, Heightの計算一時補正
                    this.UpdateLayout();
                }
            }
        }

        private void rdoFuncEraser_Click(object sender, RoutedEventArgs e)
        {
            bool bdefineThree = false;
            // The flag is read before preSelectedStrokeAndObjectRemoveHandlers runs, so it reflects the state at the moment
            // of the click.
            bdefineThree = this.rdoFuncEraser.IsThreeState;
            if (preSelectedStrokeAndObjectRemoveHandlers != null)
            {
                preSelectedStrokeAndObjectRemoveHandlers();
            }
            // On a repeat click (already three-state), grdDB is toggled: shown if hidden,
            // otherwise all three grids collapse. On a first click, grdDB replaces grdDA or grdDC
            // if either is showing.
            if (bdefineThree)
            {
                if (!this.grdDB.IsVisible)
                {
                    this.grdDB.Visibility = Visibility.Visible;
                    this.grdDA.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.grdDA.Visibility = Visibility.Collapsed;
                    this.grdDB.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (this.grdDA.IsVisible ||
                    this.grdDC.IsVisible)
                {
                    this.grdDB.Visibility = Visibility.Visible;
                    this.grdDA.Visibility = Visibility.Collapsed;
                    this.grdDC.Visibility = Visibility.Collapsed;
                }

            }
        }

        private void dragThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The drag arguments are not read, which is why the visibility handler can call this
            // with nulls.
            calcSubScale();
        }

        private void calcSubScale()
        {
        }
        public TranslateTransform ShowAutoRange()
        {
            // RenderTransform must be a TransformGroup whose child at index 3 is a
            // TranslateTransform; otherwise a cast throws. The transform is changed in place and
            // returned, so the menu moves directly.
            TransformGroup transformGroup = (TransformGroup)this.RenderTransform;
            TranslateTransform myTransform = (TranslateTransform)transformGroup.Children[3];

            double ratio = PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018;
            // AlignMode 2 or 4 pins the menu to the left edge. Other modes place it so its scaled
            // width ends at the screen width.
            if ((AlignMode == 2) || (AlignMode == 4))
            {
                myTransform.X = 0;
            }
            else
            {
                calcSubScale();
                if (PenTouchCommon.RegHelperCom.isResizeMode == true)
                {
                    myTransform.X = PenTouchCommon.RegHelperCom.Instance.SWidth - MAIN_BODY_WIDTH * scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * subScale;
                }
                else
                {
                    myTransform.X = PenTouchCommon.RegHelperCom.Instance.SWidth - MAIN_BODY_WIDTH * scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * subScale;
                }
            }
            // Before the first layout ActualHeight is 0, so HEIGHT808 stands in for the height.
            // The menu is centred vertically: with SHeight 1080, height 800 and all scale factors
            // 1, Y = (1080 - 800) / 2 = 140.
            if (this.ActualHeight == 0)
            {
                myTransform.Y = (PenTouchCommon.RegHelperCom.Instance.SHeight - HEIGHT808 * scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * subScale) / 2; 
            }
            else
            {
                myTransform.Y = (PenTouchCommon.RegHelperCom.Instance.SHeight - this.ActualHeight * scaleFactorH * PenTouchCommon.RegHelperCom.Instance.MenuSizeRatio2018 * subScale) / 2;
            }
            return myTransform;
        }

        private void dragThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // A sender that is not a UIElement leaves fe null, and the capture calls below then
            // throw.
            UIElement fe = sender as UIElement;

            // マウスポインターの位置
            this.startMousePoint = Mouse.GetPosition(Application.Current.MainWindow);

            // メニュー全体の位置
            TransformGroup transformGroup = (TransformGroup)this.RenderTransform;
            TranslateTransform myTransform = (TranslateTransform)transformGroup.Children[3];
            // The pointer position relative to the main window and the menu's current offset are
            // the drag origin; later moves are measured from these two values.
            this.firstPos = new Point(myTransform.X, myTransform.Y);

            // Capturing both mouse and stylus keeps the drag events coming to the thumb even when
            // the pointer leaves it.
            fe.CaptureMouse();
            fe.CaptureStylus();
        }
    }
}
