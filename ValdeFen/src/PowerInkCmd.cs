/*
 * Defines ImageButton, a Button that carries an extra Source dependency property of type
 * ImageSource, and Commands, a static class that holds the RoutedUICommand instances the toolbar
 * and windows raise. Each command here serves only as an identity. It is built with the
 * parameterless constructor, so it has an empty Text and Name and no input gestures, and its
 * behaviour comes entirely from whatever CommandBinding handles that exact instance. Executing a
 * command routes it up the element tree from its target until such a binding handles it. If no
 * binding handles it, nothing runs and CanExecute reports false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ValdeFen
{
    /// <summary>
    /// The class never reads Source itself, so the property has a visible effect only where
    /// something, such as a template or style, binds to it.
    /// </summary>
    public class ImageButton : Button
    {
        /// <summary>
        /// The property is registered without metadata, so its default is null, no change callback
        /// runs, and the value does not inherit to child elements. The type check rejects any value
        /// that is not an ImageSource.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ImageButton));

        public ImageSource Source
        {
            // Bindings and XAML set the property through GetValue and SetValue directly and go
            // around this wrapper, so logic added to these accessors would not run for them.
            get { return GetValue(SourceProperty) as ImageSource; }
            set { SetValue(SourceProperty, value); }
        }
    }

    /// <summary>
    /// The static readonly fields are created once per application domain and shared by every
    /// window. Handlers recognise a command by reference, so two fields built the same way, such as
    /// PenColorCmd and PenColor2thCmd, never trigger each other's bindings.
    /// </summary>
    public static class Commands
    {
		// base 
        public static readonly RoutedUICommand ShowPageNaviCmd = new RoutedUICommand(); // 페이지 네비게이션
        /// <summary>
        /// The previous and next commands are separate instances, so one handler serving both must
        /// compare the routed command or be registered through separate bindings.
        /// </summary>
        public static readonly RoutedUICommand GoPrevPageCmd = new RoutedUICommand();   // 이전 페이지 버튼
        public static readonly RoutedUICommand GoNextPageCmd = new RoutedUICommand();   // 다음 페이지 버튼
        public static readonly RoutedUICommand ShowPPTNaviCmd = new RoutedUICommand();  // PPT 페이지 네비게이션
        public static readonly RoutedUICommand GoPrevPPTCmd = new RoutedUICommand();    // PPT 이전 페이지 버튼
        public static readonly RoutedUICommand GoNextPPTCmd = new RoutedUICommand();    // PPT 다음 페이지 버튼
        public static readonly RoutedUICommand GoToPPTCmd = new RoutedUICommand();      // PPT 특정 페이지 이동 버튼
        public static readonly RoutedUICommand PtmodeEndCmd = new RoutedUICommand();    // 프로그램 종료
        public static readonly RoutedUICommand BgBoardCmd = new RoutedUICommand();      // 판서판
        public static readonly RoutedUICommand ShowConfigWindowCmd = new RoutedUICommand();     // 프로그램 설정창
        public static readonly RoutedUICommand AlwaysTopMostWindowCmd = new RoutedUICommand();  // 툴바 항상 위에 두기
        public static readonly RoutedUICommand ChangeBoardBgImageCmd = new RoutedUICommand();   // 판서판 배경 이미지 선택
        public static readonly RoutedUICommand EditCmd_Clone = new RoutedUICommand();
        public static readonly RoutedUICommand VideoCaptureCmd = new RoutedUICommand();         // 동영상 녹화
        public static readonly RoutedUICommand MainPosCmd = new RoutedUICommand();

        // pentool

        // thickness
        public static readonly RoutedUICommand PenThicknessCmd = new RoutedUICommand();     // 일반툴 굵기 선택 버튼
        public static readonly RoutedUICommand PenThickness2thCmd = new RoutedUICommand();  // 하이라이트,도형툴,스포이드 굵기 선택

        // type
        public static readonly RoutedUICommand PenStrokeTypeCmd = new RoutedUICommand();        // 창 타입
        /// <summary>
        /// The Relay and Right variants are distinct objects from PenStrokeTypeCmd, so a binding
        /// for the plain command does not catch them.
        /// </summary>
        public static readonly RoutedUICommand PenStrokeTypeRelayCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PenStrokeTypeRightCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PenTypeCmd = new RoutedUICommand();           // 펜 타입 (선 이동, 라벨 이동, 핸드 그러버) 
        public static readonly RoutedUICommand PenTypeRelayCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PenTypeRightCmd = new RoutedUICommand();

        // color
        public static readonly RoutedUICommand PenColorCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PenColor2thCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PenColorCmd_Pallette = new RoutedUICommand();

        /// <summary>
        /// SaveDocumentCmd and the eraser commands are not the built-in ApplicationCommands, so
        /// bindings for ApplicationCommands.Save do not receive them.
        /// </summary>
        public static readonly RoutedUICommand SaveDocumentCmd = new RoutedUICommand();
        public static readonly RoutedUICommand EraserCmd = new RoutedUICommand();
        public static readonly RoutedUICommand EraserRectCmd = new RoutedUICommand();
        public static readonly RoutedUICommand EraserDisplayCmd = new RoutedUICommand();

        public static readonly RoutedUICommand GotoModeCmd = new RoutedUICommand();
        /// <summary>
        /// UndoCmd and RedoCmd are independent of ApplicationCommands.Undo and Redo. The Ctrl+Z and
        /// Ctrl+Y gestures that TextBox and other controls attach to those built-ins do not raise
        /// these commands, so any shortcut for them has to be added explicitly.
        /// </summary>
        public static readonly RoutedUICommand UndoCmd = new RoutedUICommand();
        public static readonly RoutedUICommand RedoCmd = new RoutedUICommand();


        public static readonly RoutedUICommand OpenExternalFileCmd = new RoutedUICommand();
        public static readonly RoutedUICommand OpenOfficeCmd = new RoutedUICommand();
        /// <summary>
        /// OpenOfficeCmd, OpenOfficeCmd2 and OpenOfficeCmd3 are three separate identities with no
        /// parameters built in. A single handler can still tell them apart by the Command in its
        /// event arguments.
        /// </summary>
        public static readonly RoutedUICommand OpenOfficeCmd2 = new RoutedUICommand();
        public static readonly RoutedUICommand OpenOfficeCmd3 = new RoutedUICommand();
		
        // dropdown cmd
        public static readonly RoutedUICommand SaveCurrentPageCmd = new RoutedUICommand();
        public static readonly RoutedUICommand ChangePageBgColorCmd = new RoutedUICommand();
        public static readonly RoutedUICommand SaveCutPageCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PageZoomCmd = new RoutedUICommand();
        public static readonly RoutedUICommand SnapshotDesktopCmd = new RoutedUICommand();
        public static readonly RoutedUICommand ContentsLibCmd = new RoutedUICommand();
        public static readonly RoutedUICommand CamcorderCmd = new RoutedUICommand();
        public static readonly RoutedUICommand ScreenBoardCmd = new RoutedUICommand();
        public static readonly RoutedUICommand WebBrowserCmd = new RoutedUICommand();
        public static readonly RoutedUICommand WebBrowserOnlyCmd = new RoutedUICommand();
        public static readonly RoutedUICommand ScreenKeyboardCmd = new RoutedUICommand();
        public static readonly RoutedUICommand UserDefineAppCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PenOptimizCmd = new RoutedUICommand();
        public static readonly RoutedUICommand NewViewerCmd = new RoutedUICommand();
        public static readonly RoutedUICommand ScreenRecCmd = new RoutedUICommand();

        // Window config command
        public static readonly RoutedUICommand wndConfigCmd = new RoutedUICommand();
        public static readonly RoutedUICommand ShowHighlightBoxCmd = new RoutedUICommand();
        public static readonly RoutedUICommand ShowCoverBoxCmd = new RoutedUICommand();
        public static readonly RoutedUICommand ShowZoomBoxCmd = new RoutedUICommand();
        /// <summary>
        /// This is a separate instance from ShowZoomBoxCmd, so it can be bound to a handler of its
        /// own.
        /// </summary>
        public static readonly RoutedUICommand ShowZoomBoxShortKeyCmd = new RoutedUICommand();

        //Multi Touch
        public static readonly RoutedUICommand SetMultiTouchCmd = new RoutedUICommand();
        //LG Mutli-Touch
        public static readonly RoutedUICommand EnableLGTouchInputCmd = new RoutedUICommand();
        /// <summary>
        /// MainPenTypeCmd and MainPenType2thCmd are separate from PenTypeCmd. Giving one of them a
        /// binding does not enable the buttons that use the others.
        /// </summary>
        public static readonly RoutedUICommand MultiTouchModeCmd = new RoutedUICommand();
        public static readonly RoutedUICommand MainPenTypeCmd = new RoutedUICommand();
        public static readonly RoutedUICommand MainPenType2thCmd = new RoutedUICommand();

        // Tool shortkey
        public static readonly RoutedUICommand F6ShowHideCmd = new RoutedUICommand();

        // 영상 녹화 시작 정지
        public static readonly RoutedUICommand RecordStartPauseCmd = new RoutedUICommand();

        // 웹캠 뷰어
        public static readonly RoutedUICommand WebcamViewerCmd = new RoutedUICommand();
        public static readonly RoutedUICommand Palette2013OpenCmd = new RoutedUICommand();
        // 지우개 선택 / 하이라이트 지우개
        public static readonly RoutedUICommand EraserSelectCmd = new RoutedUICommand();

        public static readonly RoutedUICommand EffectGrayscaleCmd = new RoutedUICommand();

        public static readonly RoutedUICommand EffectNegativeCmd = new RoutedUICommand();

        public static readonly RoutedUICommand OtherNoteOneClickCmd = new RoutedUICommand();
        public static readonly RoutedUICommand NMouseBtnClickCmd = new RoutedUICommand();

        public static readonly RoutedUICommand AgendaViewerCmd = new RoutedUICommand();

        //파일리스트창
        public static readonly RoutedUICommand PageListClearCmd = new RoutedUICommand();

        // 페이지 인쇄
        public static readonly RoutedUICommand PagePrintSaveOneCmd = new RoutedUICommand();
        /// <summary>
        /// The print commands are five separate instances. A binding for one leaves buttons on the
        /// others disabled, because an unhandled routed command reports CanExecute false.
        /// </summary>
        public static readonly RoutedUICommand PagePrintSaveAllCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PagePrintOriOneCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PagePrintOriAllCmd = new RoutedUICommand();
        public static readonly RoutedUICommand PagePrintPrevOneCmd = new RoutedUICommand();

        // 수식 도구
        public static readonly RoutedUICommand MathTool001Cmd = new RoutedUICommand();
        /// <summary>
        /// MathTool002Cmd and MathTool003Cmd are built the same way as MathTool001Cmd but are
        /// distinct identities.
        /// </summary>
        public static readonly RoutedUICommand MathTool002Cmd = new RoutedUICommand();
        public static readonly RoutedUICommand MathTool003Cmd = new RoutedUICommand();

        // 조정 모드
        public static readonly RoutedUICommand ResizeModeCmd = new RoutedUICommand();

        // 프로그램 선택
        public static readonly RoutedUICommand ShowAppLibCmd = new RoutedUICommand();
    }
}
