#region

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MyCtrlLib;
using PowerInkLib;
using PTClass;
using PTCommon;
using PenSetControl;

#endregion

namespace PenTouchA03
{
    public partial class PowerPenA03MainMenu : UserControl
    {
        /// <summary>
        /// Each of these fields stays null until BuildMenuElements assigns it, so code that reads
        /// them before that call gets null.
        /// </summary>
        internal Grid grdLayoutRoot;
        internal Grid grdDC;
        internal StackPanel stpDC_sub;
        internal Image image;
        internal StackPanel stpDC12;
        internal StackPanel stpDC1;
        internal RadioButton rdoPenFree;
        internal RadioButton rdoPenRectangle;
        internal RadioButton rdoPenEllipse;
        internal RadioButton rdoPenIndicate;
        internal RadioButton rdoPenHorizontal;
        internal RadioButton rdoPenStrait;
        internal RadioButton rdoPenWave;
        internal RadioButton rdoPenDottedLine;
        internal RadioButton rdoPenTriangle;
        internal RadioButton rdoPenRightAngleTriangle;
        internal RadioButton rdoPenPolygon;
        internal RadioButton rdoPenDiagramRevision;
        internal Grid grdDC2;
        internal Button btnCloseWingPanel6;
        internal Grid grid2;
        internal StackPanel left_pagelist6;
        internal Image left_page_top_bg_bo6;
        internal Image image6;
        internal Grid grdPagePre6;
        internal Button btnPagePre6;
        internal Button btnPageList6;
        internal Button btnPageList4WinMode6;
        internal Grid grdPageNext6;
        internal Button btnPageNext6;
        internal Image image7;
        internal Image left_page_bottom_bg_b6;
        internal CheckBox chkWingFunctionFix6;
        internal Image image1;
        internal Grid grdDB;
        internal Grid grdDB_sub;
        internal StackPanel stpDB_sub;
        internal StackPanel stpDB12;
        internal StackPanel stpDB1;
        internal RadioButton rdoEraserNormalHalf;
        internal RadioButton rdoEraserNormal;
        internal RadioButton rdoEraserNormalDouble;
        internal RadioButton rdoEraserObject;
        internal RadioButton rdoEraserSelect;
        internal Button btnEraserGenuine;
        internal Button btnEraserAll;
        internal Button btnUndo2;
        internal Button btnRedo2;
        internal Grid grdDB2;
        internal Button btnCloseWingPanel5;
        internal Grid grid1;
        internal StackPanel left_pagelist5;
        internal Image left_page_top_bg_bo5;
        internal Image image4;
        internal Grid grdPagePre5;
        internal Button btnPagePre5;
        internal Button btnPageList5;
        internal Button btnPageList4WinMode5;
        internal Grid grdPageNext5;
        internal Button btnPageNext5;
        internal Image image5;
        internal Image left_page_bottom_bg_b5;
        internal CheckBox chkWingFunctionFix5;
        internal Grid grdDA;
        internal StackPanel stpDA_sub;
        internal Image left_writing_pen_bg_top;
        internal StackPanel stpDA12;
        internal StackPanel stpDA1;
        internal Image blit_1;
        internal StackPanel stpColors;
        internal StackPanel stpDefaultColors;
        internal RadioButton rdoColorRed;
        internal RadioButton rdoColorYellow;
        internal RadioButton rdoColorBlue;
        internal RadioButton rdoColorWhite;
        internal RadioButton rdoColorBlack;
        internal StackPanel stpUserColors;
        internal RadioButton rdoColor1;
        internal RadioButton rdoColor2;
        internal RadioButton rdoColor3;
        internal RadioButton rdoColor4;
        internal RadioButton rdoColor5;
        internal RadioButton rdoColorSelect;
        internal RadioButton rdoThickness1;
        internal RadioButton rdoThickness2;
        internal RadioButton rdoThickness3;
        internal RadioButton rdoThickness4;
        internal RadioButton rdoThickness5;
        internal RadioButton rdoThickness6;
        internal CheckBox chkEffectInvert;
        internal CheckBox chkEffectGrayscale;
        internal Button btnUndo2a;
        internal Button btnRedo2b;
        internal CheckBox chkMultiTouch;
        internal Grid grdDA2;
        internal Button btnCloseWingPanel4;
        internal Grid grdDA22;
        internal StackPanel left_pagelist4;
        internal Image left_page_top_bg_bo4;
        internal Image image2;
        internal Grid grdPagePre4;
        internal Button btnPagePre4;
        internal Button btnPageList4;
        internal Button btnPageList4WinMode4;
        internal Grid grdPageNext4;
        internal Button btnPageNext4;
        internal Image image3;
        internal Image left_page_bottom_bg_b4;
        internal CheckBox chkWingFunctionFix4;
        internal Image left_writing_pen_bg_bottom;
        internal Grid grdD;
        internal StackPanel stpD_sub;
        internal Image left_pen_top_bg;
        internal RadioButton rdoFuncPenNormal;
        internal RadioButton rdoFuncPenPressure;
        internal RadioButton rdoFuncPenHighlight;
        internal RadioButton rdoFuncEraser;
        internal RadioButton rdoFuncLineType;
        internal RadioButton rdoFuncSelect;
        internal Image left_pen_bottom;
        internal Grid grdBC;
        internal StackPanel stpBC_sub;
        internal StackPanel stpBC12;
        internal StackPanel stpBC1;
        internal Button btnPageInit;
        internal Button btnFuncScreenBoard;
        internal RadioButton rdoFuncBackgroundBoard;
        internal Button btnFuncScreenNavi;
        internal CheckBox chkFuncMagnify;
        internal CheckBox chkScreenCapture;
        internal Button btnScreenKeyboard;
        internal Button btnPrinters;
        internal RadioButton rdoPrintSave;
        internal RadioButton rdoPrintOrigin;
        internal Button btnConfigue;
        internal Grid grdBCTCB;
        internal StackPanel stpBC2T;
        internal Button btnBGBoardWhite;
        internal Button btnBGBoardBlue;
        internal Button btnBGBoardGreen;
        internal Button btnBGBoardOrange;
        internal StackPanel stpFuncFunction2;
        internal Button btnBGBoardBlack;
        internal Button btnBGBoardRainbow;
        internal Button btnBGBoardReserved;
        internal Button btnBGBoardEducation;
        internal Grid grdBC2C;
        internal Button btnCloseWingPanel3;
        internal Grid grid3;
        internal StackPanel left_pagelist3;
        internal Image left_page_top_bg_bo3;
        internal Image image8;
        internal Grid grdPagePre3;
        internal Button btnPagePre3;
        internal Button btnPageList3;
        internal Button btnPageList4WinMode3;
        internal Grid grdPageNext3;
        internal Button btnPageNext3;
        internal Image image9;
        internal Image left_page_bottom_bg_b3;
        internal CheckBox chkWingFunctionFix3;
        internal StackPanel stpBC2BPrintsSave;
        internal Button btnPrintPageSaveOne;
        internal Button btnPrintPageSaveAll;
        internal StackPanel stpBC2BPrintsOri;
        internal Button btnPrintPageOriOne;
        internal Button btnPrintPageOriAll;
        internal Grid grdBB;
        internal StackPanel stpBB_sub;
        internal StackPanel stpBB12;
        internal StackPanel stpBB1;
        internal Button btnUCM01;
        internal CheckBox chkUCM03;
        internal Button btnUCM04;
        internal Button btnUCM06;
        internal Button btnUCC00;
        internal Button btnUCC01;
        internal Button btnUCC02;
        internal Button btnUCC04;
        internal Grid grdBB2;
        internal Button btnCloseWingPanel2;
        internal Grid grid4;
        internal StackPanel left_pagelist2;
        internal Image left_page_top_bg_bo2;
        internal Image image10;
        internal Grid grdPagePre2;
        internal Button btnPagePre2;
        internal Button btnPageList2;
        internal Button btnPageList4WinMode2;
        internal Grid grdPageNext2;
        internal Button btnPageNext2;
        internal Image image11;
        internal Image left_page_bottom_bg_b2;
        internal CheckBox chkWingFunctionFix2;
        internal Grid grdBA;
        internal StackPanel stpBA_sub;
        internal Image left_doc_fun_bg_bottom;
        internal StackPanel stpBA12;
        internal StackPanel stpBA1;
        internal Image blit_01;
        internal Button btnOpenDocument;
        internal Button btnOpenPPT;
        internal Button btnPowerPPT;
        internal Button btnOpenXPS;
        internal Button btnOpenMov;
        internal Button btnSaveIWB;
        internal Button btnSaveJPG1;
        internal Button btnSaveJPGAll;
        internal Button btnSavePDF;
        internal Button btnScreenRec;
        internal Grid grdBA2;
        internal Button btnCloseWingPanel1;
        internal Grid grid5;
        internal StackPanel left_pagelist;
        internal Image left_page_top_bg_bo1;
        internal Image left_page_top_bg;
        internal Grid grdPagePre1;
        internal Button btnPagePre1;
        internal Button btnPageList;
        internal Button btnPageList4WinMode;
        internal Grid grdPageNext1;
        internal Button btnPageNext1;
        internal Image left_page_bottom_bg;
        internal Image left_page_bottom_bg_b1;
        internal CheckBox chkWingFunctionFix1;
        internal Image left_doc_fun_bg_top;
        internal Grid grdB;
        internal StackPanel stpB_sub;
        internal Button btnHideThisToLeft;
        internal Grid grid;
        internal Grid grdImgLeft_writingmode;
        internal Image imgLeft_writingmode;
        internal Grid grdImgLeft_ptmode;
        internal Image imgLeft_ptmode;
        internal Grid grdImgLeft_windowmode;
        internal Image imgLeft_windowmode;
        internal RadioButton rdoFuncDocument;
        internal RadioButton rdoPenEraseMenu;
        internal RadioButton rdoUCMainMenu;
        internal RadioButton rdoRunCBoard;
        internal RadioButton rdoFunctionOpen;
        internal Button btnClose4;
        internal Image left_main_exit;
        internal Grid stpA;
        internal Button btnF6;

        /// <summary>
        /// Creates the named menu elements and attaches their event handlers.
        /// </summary>
        private void BuildMenuElements()
        {
            // Each call creates new instances and overwrites every field. Handlers stay attached
            // to any earlier instances, so calling this more than once leaves two sets of live,
            // wired elements wherever the old ones are still held. The method sets no properties,
            // content or parents, and only creates and wires.
            grdLayoutRoot = new Grid();
            grdDC = new Grid();
            stpDC_sub = new StackPanel();
            image = new Image();
            stpDC12 = new StackPanel();
            stpDC1 = new StackPanel();

            rdoPenFree = new RadioButton();
            // Every right-click in this menu goes to rdoColor1_MouseRightButtonUp. RadioButtons,
            // Buttons and CheckBoxes all attach to it, so its sender can be any of the three
            // types, and a change to it affects every item wired below. It runs when the right
            // button is released. A right-click raises no Click on these controls, so an item's
            // own Click handler does not run for it.
            rdoPenFree.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenRectangle = new RadioButton();
            rdoPenRectangle.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenEllipse = new RadioButton();
            rdoPenEllipse.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenIndicate = new RadioButton();
            rdoPenIndicate.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenHorizontal = new RadioButton();
            rdoPenHorizontal.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenStrait = new RadioButton();
            rdoPenStrait.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenWave = new RadioButton();
            rdoPenWave.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenDottedLine = new RadioButton();
            rdoPenDottedLine.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenTriangle = new RadioButton();
            rdoPenTriangle.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenRightAngleTriangle = new RadioButton();
            rdoPenRightAngleTriangle.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenPolygon = new RadioButton();
            rdoPenPolygon.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPenDiagramRevision = new RadioButton();
            rdoPenDiagramRevision.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;

            // The page-navigation block is repeated once per wing panel, and the numeric suffix
            // names the panel. The DC panel uses 6, DB 5, DA 4, BC 3, BB 2 and BA 1. The BA block
            // leaves the suffix off btnPageList and btnPageList4WinMode.
            grdDC2 = new Grid();
            btnCloseWingPanel6 = new Button();
            // All six wing-panel close buttons (btnCloseWingPanel1 to 6) share
            // btnCloseWingPanel1_Click. The only way that handler can tell which panel's button
            // was pressed is through the sender.
            btnCloseWingPanel6.Click += btnCloseWingPanel1_Click;
            grid2 = new Grid();
            left_pagelist6 = new StackPanel();
            left_page_top_bg_bo6 = new Image();
            image6 = new Image();
            grdPagePre6 = new Grid();
            btnPagePre6 = new Button();
            btnPageList6 = new Button();
            btnPageList4WinMode6 = new Button();
            grdPageNext6 = new Grid();
            btnPageNext6 = new Button();
            image7 = new Image();
            left_page_bottom_bg_b6 = new Image();
            chkWingFunctionFix6 = new CheckBox();
            image1 = new Image();

            grdDB = new Grid();
            grdDB_sub = new Grid();
            stpDB_sub = new StackPanel();
            stpDB12 = new StackPanel();
            stpDB1 = new StackPanel();
            // Eraser sizes, erase modes, undo and redo in this panel all take only the shared
            // right-click handler here.
            rdoEraserNormalHalf = new RadioButton();
            rdoEraserNormalHalf.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoEraserNormal = new RadioButton();
            rdoEraserNormal.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoEraserNormalDouble = new RadioButton();
            rdoEraserNormalDouble.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoEraserObject = new RadioButton();
            rdoEraserObject.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoEraserSelect = new RadioButton();
            rdoEraserSelect.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnEraserGenuine = new Button();
            btnEraserGenuine.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnEraserAll = new Button();
            btnEraserAll.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnUndo2 = new Button();
            btnUndo2.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnRedo2 = new Button();
            btnRedo2.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;

            grdDB2 = new Grid();
            btnCloseWingPanel5 = new Button();
            btnCloseWingPanel5.Click += btnCloseWingPanel1_Click;
            grid1 = new Grid();
            left_pagelist5 = new StackPanel();
            left_page_top_bg_bo5 = new Image();
            image4 = new Image();
            grdPagePre5 = new Grid();
            btnPagePre5 = new Button();
            btnPageList5 = new Button();
            btnPageList4WinMode5 = new Button();
            grdPageNext5 = new Grid();
            btnPageNext5 = new Button();
            image5 = new Image();
            left_page_bottom_bg_b5 = new Image();
            chkWingFunctionFix5 = new CheckBox();

            grdDA = new Grid();
            stpDA_sub = new StackPanel();
            left_writing_pen_bg_top = new Image();
            stpDA12 = new StackPanel();
            stpDA1 = new StackPanel();
            blit_1 = new Image();
            stpColors = new StackPanel();
            stpDefaultColors = new StackPanel();
            rdoColorRed = new RadioButton();
            rdoColorRed.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColorYellow = new RadioButton();
            rdoColorYellow.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColorBlue = new RadioButton();
            rdoColorBlue.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColorWhite = new RadioButton();
            rdoColorWhite.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColorBlack = new RadioButton();
            rdoColorBlack.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            stpUserColors = new StackPanel();
            rdoColor1 = new RadioButton();
            rdoColor1.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColor2 = new RadioButton();
            rdoColor2.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColor3 = new RadioButton();
            rdoColor3.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColor4 = new RadioButton();
            rdoColor4.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColor5 = new RadioButton();
            rdoColor5.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoColorSelect = new RadioButton();
            rdoColorSelect.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            // rdoColorSelect is the only colour item with a Click handler as well as the shared
            // right-click one. Left and right clicks on it reach different handlers.
            rdoColorSelect.Click += rdoColorSelect_Click;
            rdoThickness1 = new RadioButton();
            rdoThickness1.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoThickness2 = new RadioButton();
            rdoThickness2.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoThickness3 = new RadioButton();
            rdoThickness3.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoThickness4 = new RadioButton();
            rdoThickness4.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoThickness5 = new RadioButton();
            rdoThickness5.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoThickness6 = new RadioButton();
            rdoThickness6.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            chkEffectInvert = new CheckBox();
            chkEffectInvert.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            chkEffectGrayscale = new CheckBox();
            chkEffectGrayscale.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            // btnUndo2a and btnRedo2b repeat undo and redo in the pen panel, with the same shared
            // right-click handler as btnUndo2 and btnRedo2 in the eraser panel.
            btnUndo2a = new Button();
            btnUndo2a.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnRedo2b = new Button();
            btnRedo2b.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            chkMultiTouch = new CheckBox();
            chkMultiTouch.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;

            grdDA2 = new Grid();
            btnCloseWingPanel4 = new Button();
            btnCloseWingPanel4.Click += btnCloseWingPanel1_Click;
            grdDA22 = new Grid();
            left_pagelist4 = new StackPanel();
            left_page_top_bg_bo4 = new Image();
            image2 = new Image();
            grdPagePre4 = new Grid();
            btnPagePre4 = new Button();
            btnPageList4 = new Button();
            btnPageList4WinMode4 = new Button();
            grdPageNext4 = new Grid();
            btnPageNext4 = new Button();
            image3 = new Image();
            left_page_bottom_bg_b4 = new Image();
            chkWingFunctionFix4 = new CheckBox();
            left_writing_pen_bg_bottom = new Image();

            grdD = new Grid();
            stpD_sub = new StackPanel();
            left_pen_top_bg = new Image();
            rdoFuncPenNormal = new RadioButton();
            // Each function pen has its own Click handler. A RadioButton raises Click even when it
            // is already checked, so pressing the active pen again reruns its handler.
            rdoFuncPenNormal.Click += rdoFuncPenNormal_Click;
            rdoFuncPenPressure = new RadioButton();
            rdoFuncPenPressure.Click += rdoFuncPenPressure_Click;
            rdoFuncPenHighlight = new RadioButton();
            rdoFuncPenHighlight.Click += rdoFuncPenHighlight_Click;
            rdoFuncEraser = new RadioButton();
            rdoFuncEraser.Click += rdoFuncEraser_Click;
            // rdoFuncEraser listens to both Click and Checked. Checked is raised whenever
            // IsChecked becomes true, including when it is set from code. Click is raised only by
            // input. A user click on the unchecked button raises both, so work placed in both
            // handlers runs twice. A click on the already-checked button raises Click only.
            rdoFuncEraser.Checked += rdoFuncEraser_Checked;
            rdoFuncLineType = new RadioButton();
            rdoFuncLineType.Click += rdoFuncLineType_Click;
            rdoFuncSelect = new RadioButton();
            left_pen_bottom = new Image();

            grdBC = new Grid();
            stpBC_sub = new StackPanel();
            stpBC12 = new StackPanel();
            stpBC1 = new StackPanel();
            btnPageInit = new Button();
            btnPageInit.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnFuncScreenBoard = new Button();
            btnFuncScreenBoard.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoFuncBackgroundBoard = new RadioButton();
            rdoFuncBackgroundBoard.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            // rdoFuncBackgroundBoard reacts to left-click through its own handler and to
            // right-click through the shared one. Like the other RadioButtons, it raises Click
            // even when already checked.
            rdoFuncBackgroundBoard.Click += rdoFuncBackgroundBoard_Click;
            btnFuncScreenNavi = new Button();
            btnFuncScreenNavi.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            chkFuncMagnify = new CheckBox();
            chkFuncMagnify.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            // chkHidePanel_Click is shared by two CheckBoxes (magnify, screen capture) and several
            // Buttons (settings, the three document openers, screen recording). Its sender is
            // therefore not always a CheckBox and may have no IsChecked. For the CheckBoxes,
            // IsChecked already holds the new value when Click is raised.
            chkFuncMagnify.Click += chkHidePanel_Click;
            chkScreenCapture = new CheckBox();
            chkScreenCapture.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            chkScreenCapture.Click += chkHidePanel_Click;
            btnScreenKeyboard = new Button();
            btnScreenKeyboard.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnPrinters = new Button();
            btnPrinters.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPrintSave = new RadioButton();
            rdoPrintSave.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            // The two print modes are RadioButtons in the same block. Because Click fires on every
            // press, choosing the mode that is already active runs rdoPrintSave_Click or
            // rdoPrintOrigin_Click again.
            rdoPrintSave.Click += rdoPrintSave_Click;
            rdoPrintOrigin = new RadioButton();
            rdoPrintOrigin.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            rdoPrintOrigin.Click += rdoPrintOrigin_Click;
            btnConfigue = new Button();
            btnConfigue.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnConfigue.Click += chkHidePanel_Click;

            grdBCTCB = new Grid();
            stpBC2T = new StackPanel();
            btnBGBoardWhite = new Button();
            btnBGBoardBlue = new Button();
            btnBGBoardGreen = new Button();
            btnBGBoardOrange = new Button();
            stpFuncFunction2 = new StackPanel();
            btnBGBoardBlack = new Button();
            btnBGBoardRainbow = new Button();
            btnBGBoardRainbow.Click += btnBGBoardRainbow_Click;
            btnBGBoardReserved = new Button();
            btnBGBoardEducation = new Button();

            grdBC2C = new Grid();
            btnCloseWingPanel3 = new Button();
            btnCloseWingPanel3.Click += btnCloseWingPanel1_Click;
            grid3 = new Grid();
            left_pagelist3 = new StackPanel();
            left_page_top_bg_bo3 = new Image();
            image8 = new Image();
            grdPagePre3 = new Grid();
            btnPagePre3 = new Button();
            btnPageList3 = new Button();
            btnPageList4WinMode3 = new Button();
            grdPageNext3 = new Grid();
            btnPageNext3 = new Button();
            image9 = new Image();
            left_page_bottom_bg_b3 = new Image();
            chkWingFunctionFix3 = new CheckBox();

            stpBC2BPrintsSave = new StackPanel();
            btnPrintPageSaveOne = new Button();
            // Each of the four print actions has its own handler and takes no right-click.
            // Changing one print path leaves the other three untouched.
            btnPrintPageSaveOne.Click += btnPrintPageSaveOne_Click;
            btnPrintPageSaveAll = new Button();
            btnPrintPageSaveAll.Click += btnPrintPageSaveAll_Click;
            stpBC2BPrintsOri = new StackPanel();
            btnPrintPageOriOne = new Button();
            btnPrintPageOriOne.Click += btnPrintPageOriOne_Click;
            btnPrintPageOriAll = new Button();
            btnPrintPageOriAll.Click += btnPrintPageOriAll_Click;

            grdBB = new Grid();
            stpBB_sub = new StackPanel();
            stpBB12 = new StackPanel();
            stpBB1 = new StackPanel();
            btnUCM01 = new Button();
            btnUCM01.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            // The UCM and UCC items each pair a dedicated Click handler with the shared
            // right-click handler. Renaming a handler means changing both the method and this
            // wiring line.
            btnUCM01.Click += btnUCM01_Click;
            chkUCM03 = new CheckBox();
            chkUCM03.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            // chkUCM03 is a CheckBox in a row of Buttons. By the time chkUCM03_Click runs, its
            // IsChecked has already toggled.
            chkUCM03.Click += chkUCM03_Click;
            btnUCM04 = new Button();
            btnUCM04.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnUCM04.Click += btnUCM04_Click;
            btnUCM06 = new Button();
            btnUCM06.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnUCM06.Click += btnUCM06_Click;
            btnUCC00 = new Button();
            btnUCC00.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnUCC00.Click += btnUCC00_Click;
            btnUCC01 = new Button();
            btnUCC01.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnUCC01.Click += btnUCC01_Click;
            btnUCC02 = new Button();
            btnUCC02.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnUCC02.Click += btnUCC02_Click;
            btnUCC04 = new Button();
            btnUCC04.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnUCC04.Click += btnUCC04_Click;

            grdBB2 = new Grid();
            btnCloseWingPanel2 = new Button();
            btnCloseWingPanel2.Click += btnCloseWingPanel1_Click;
            grid4 = new Grid();
            left_pagelist2 = new StackPanel();
            left_page_top_bg_bo2 = new Image();
            image10 = new Image();
            grdPagePre2 = new Grid();
            btnPagePre2 = new Button();
            btnPageList2 = new Button();
            btnPageList4WinMode2 = new Button();
            grdPageNext2 = new Grid();
            btnPageNext2 = new Button();
            image11 = new Image();
            left_page_bottom_bg_b2 = new Image();
            chkWingFunctionFix2 = new CheckBox();

            grdBA = new Grid();
            // IsVisibleChanged tracks effective visibility. It also fires when an ancestor is
            // hidden or shown, or when grdBA enters or leaves the visual tree, so this handler can
            // run without grdBA's own Visibility ever being set.
            grdBA.IsVisibleChanged += grdBA_IsVisibleChanged;
            stpBA_sub = new StackPanel();
            left_doc_fun_bg_bottom = new Image();
            stpBA12 = new StackPanel();
            stpBA1 = new StackPanel();
            blit_01 = new Image();
            btnOpenDocument = new Button();
            btnOpenDocument.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnOpenDocument.Click += chkHidePanel_Click;
            btnOpenPPT = new Button();
            btnOpenPPT.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnOpenPPT.Click += chkHidePanel_Click;
            btnPowerPPT = new Button();
            btnPowerPPT.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnPowerPPT.Click += chkHidePanel_Click;
            btnOpenXPS = new Button();
            btnOpenXPS.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnOpenMov = new Button();
            btnOpenMov.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnSaveIWB = new Button();
            btnSaveIWB.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            // The four save buttons share btnSaveMode_Click. The sender is the only thing passed
            // here that differs between them.
            btnSaveIWB.Click += btnSaveMode_Click;
            btnSaveJPG1 = new Button();
            btnSaveJPG1.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnSaveJPG1.Click += btnSaveMode_Click;
            btnSaveJPGAll = new Button();
            btnSaveJPGAll.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnSaveJPGAll.Click += btnSaveMode_Click;
            btnSavePDF = new Button();
            btnSavePDF.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnSavePDF.Click += btnSaveMode_Click;
            btnScreenRec = new Button();
            btnScreenRec.MouseRightButtonUp += rdoColor1_MouseRightButtonUp;
            btnScreenRec.Click += chkHidePanel_Click;

            grdBA2 = new Grid();
            btnCloseWingPanel1 = new Button();
            btnCloseWingPanel1.Click += btnCloseWingPanel1_Click;
            grid5 = new Grid();
            left_pagelist = new StackPanel();
            left_page_top_bg_bo1 = new Image();
            left_page_top_bg = new Image();
            grdPagePre1 = new Grid();
            btnPagePre1 = new Button();
            btnPageList = new Button();
            btnPageList4WinMode = new Button();
            grdPageNext1 = new Grid();
            btnPageNext1 = new Button();
            left_page_bottom_bg = new Image();
            left_page_bottom_bg_b1 = new Image();
            chkWingFunctionFix1 = new CheckBox();
            left_doc_fun_bg_top = new Image();

            grdB = new Grid();
            stpB_sub = new StackPanel();
            btnHideThisToLeft = new Button();
            btnHideThisToLeft.Click += btnHideThisToLeft_Click;
            grid = new Grid();
            grdImgLeft_writingmode = new Grid();
            imgLeft_writingmode = new Image();
            // Image has no Click event, so each mode picker handles press and release separately.
            // Without mouse capture, the release goes to whatever element is under the pointer. A
            // press on one mode image and a release on another raises Down on the first and Up on
            // the second.
            imgLeft_writingmode.MouseLeftButtonDown += imgLeft_writingmode_MouseLeftButtonDown;
            imgLeft_writingmode.MouseLeftButtonUp += imgLeft_writingmode_MouseLeftButtonUp;
            grdImgLeft_ptmode = new Grid();
            imgLeft_ptmode = new Image();
            imgLeft_ptmode.MouseLeftButtonDown += imgLeft_ptmode_MouseLeftButtonDown;
            imgLeft_ptmode.MouseLeftButtonUp += imgLeft_ptmode_MouseLeftButtonUp;
            grdImgLeft_windowmode = new Grid();
            imgLeft_windowmode = new Image();
            imgLeft_windowmode.MouseLeftButtonDown += imgLeft_windowmode_MouseLeftButtonDown;
            imgLeft_windowmode.MouseLeftButtonUp += imgLeft_windowmode_MouseLeftButtonUp;
            rdoFuncDocument = new RadioButton();
            rdoFuncDocument.Click += rdoFuncDocument_Click;
            rdoPenEraseMenu = new RadioButton();
            rdoPenEraseMenu.Click += rdoPenEraseMenu_Click;
            rdoUCMainMenu = new RadioButton();
            rdoUCMainMenu.Click += rdoUCMainMenu_Click;
            rdoRunCBoard = new RadioButton();
            rdoRunCBoard.Click += rdoRunCBoard_Click;
            rdoFunctionOpen = new RadioButton();
            rdoFunctionOpen.Click += rdoFunctionOpen_Click;
            btnClose4 = new Button();
            // btnClose4 routes to btnClose_Click and btnF6 to btnF6Max_Click. The handler names do
            // not follow the field names, so search by handler name when tracing these.
            btnClose4.Click += btnClose_Click;
            left_main_exit = new Image();

            stpA = new Grid();
            btnF6 = new Button();
            btnF6.Click += btnF6Max_Click;
        }
    }
}
