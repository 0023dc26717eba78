/*
 * Code-behind for a WPF menu user control. It exposes custom events whose add and remove accessors
 * forward subscribers to backing delegate fields. It keeps the operating mode and two static
 * side-fix flags, and switches between default and user colour panels. It runs a start-up
 * storyboard that also moves side alignments to their upper variants, and maps a configuration
 * mode number to a component name string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using PenTouchA03;


namespace PenTouchA03
{
    /// <summary>
    /// PowerPenA03MainMenu.xaml に対するインタラクション ロジック
    /// </summary>
    public partial class PowerPenA03MainMenu : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Each accessor combines the handler into, or removes it from, a multicast delegate field,
        /// so several subscribers can coexist. Removing a handler that was never added leaves the
        /// field unchanged.
        /// </summary>
        public event DoArrangeFirstHandler DoArrangeFirst
        {
            add { doArrangeFirstHandlers += value; }
            remove { doArrangeFirstHandlers -= value; }
        }

        /// <summary>ペンタイプ選択ラジオボタンがアクティベートされた事を
        /// 示すイベントハンドラを宣言します。
        /// </summary>
        public event PenTypeBtnActivateHandler PenTypeBtnActivate
        {
            add { penTypeBtnActivateHandlers += value; }
            remove { penTypeBtnActivateHandlers -= value; }
        }

        /// <summary>選択されたInkオブジェクトをハイライト状態解除
        /// にするイベントハンドラを宣言します。
        /// </summary>
        public event EvtPreSelectedStrokeAndObjectRemoveHandler EvtPreSelectedStrokeAndObjectRemove
        {
            add { preSelectedStrokeAndObjectRemoveHandlers += value; }
            remove { preSelectedStrokeAndObjectRemoveHandlers -= value; }
        }

        /// <summary>ストロークを全て削除するイベントハンドラを宣言します。
        /// </summary>
        public event EvtFlushStrokesAllHandler EvtFlushStrokesAll
        {
            add { flushStrokesAllHandlers += value; }
            remove { flushStrokesAllHandlers -= value; }
        }

        /// <summary>消しゴムプロセス中フラグを解除
        /// するイベントハンドラを宣言します。
        /// </summary>
        public event EvtIsEraserProcessFalseHandler EvtIsEraserProcessFalse
        {
            add { isEraserProcessFalseHandlers += value; }
            remove { isEraserProcessFalseHandlers -= value; }
        }

        /// <summary>カスタム背景色を適用するイベントハンドラを宣言します。
        /// </summary>
        public event EvtApplyCustomBgColorHandler EvtApplyCustomBgColor
        {
            // Handlers receive the chosen colour.
            add { customBgColorCallback += value; }
            // The same pattern applies here, with the backing field named differently from the
            // other events.
            remove { customBgColorCallback -= value; }
        }

        /// <summary>コントロールボタンに対応したボタンイメージを
        /// 表示するイベントハンドラを宣言します。
        /// </summary>
        public event EvtShowPopupHandler ShowPopup
        {
            add { showPopupHandlers += value; }
            remove { showPopupHandlers -= value; }
        }

        /// <summary>ページ設定でユーザの選択した動作モード値を取得/設定します。</summary>
        public confModeHandler confMode
        {
            // This is a plain stored value with no validation or change notification.
            set { m_confMode = value; }
            get { return m_confMode; }
        }

        //2009/09/10 初登場（起動後の初回表示時だけ演出する為のイベント）
        /// <summary>
        /// Raised only for the first display after start-up, so the opening effect is not repeated
        /// on later shows.
        /// </summary>
        public event EventFirstViewHandler EventFirstView
        {
            add { firstViewHandlers += value; }
            remove { firstViewHandlers -= value; }
        }

        /// <summary>
        /// This flag and bFromRightFix are static, so one value is shared by every instance of the
        /// menu.
        /// </summary>
        public static bool bFromLeftFix
        {
            set { m_bFromLeftFix = value; }
            get { return m_bFromLeftFix; }
        }
        public static bool bFromRightFix
        {
            set { m_bFromRightFix = value; }
            get { return m_bFromRightFix; }
        }

        /// <summary>
        /// Exactly one of the two colour stack panels is visible after the call; collapsed also
        /// removes the hidden panel from layout.
        /// </summary>
        public void changeColorStyle(bool isDefault)
        {
            if (isDefault)
            {
                this.stpDefaultColors.Visibility = Visibility.Visible;
                this.stpUserColors.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.stpDefaultColors.Visibility = Visibility.Collapsed;
                this.stpUserColors.Visibility = Visibility.Visible;
            }
        }

        //OnLoadedとCHGによるVisibility.Visibleを同時に行うと不具合が起きるので、
        //このメソッドを追加
        public void procSbOnLoaded()//initMenuFromXAMLの初めで呼ぶ
        {
            //初期画面表示前のポジション決め
            myStoryboardTmp = (Storyboard)this.Resources["sbOnLoaded"];
            // Begin(this) runs the storyboard resource with this control as the containing object.
            myStoryboardTmp.Begin(this);
            // The field m_AlignMode is read, but the AlignMode property is written. The value 1
            // becomes 3 and 4 becomes 2; any other value leaves alignment untouched.
            if (m_AlignMode == 1)//左
            {
                AlignMode = 3;//3=左上
            }
            else if (m_AlignMode == 4)
			{
                AlignMode = 2;//右上
			}
        }

        //2009/04/26 ソフトウェアキーボード対応
        public void changeACEBoard(int p_confMode)
        {
            // These local constants name the modes confMode returns, so the int argument can be
            // compared without casting.
            const int CONF_MODE_FOR_CS = 0;
            const int CONF_MODE_FOR_SA = 1;
            const int CONF_MODE_FOR_EB = 2;

            // The order of tests matters. Zero is matched exactly first, then the bit test catches
            // every odd value: for example, 3 & 1 = 1 gives "PowerConfAgent". Only 2 reaches the
            // last test, so other even values such as 4 keep the previous confArchName.
            if (p_confMode == CONF_MODE_FOR_CS)
            {
                confArchName = "ConfManager";
            }
            else if ((p_confMode & CONF_MODE_FOR_SA) == CONF_MODE_FOR_SA)
            {
                confArchName = "PowerConfAgent";
            }
            else if (p_confMode == CONF_MODE_FOR_EB)
            {
                confArchName = "EBoardManager";
            }
        }

    }

}
