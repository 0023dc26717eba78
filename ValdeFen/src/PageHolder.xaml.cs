using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Schema;
using System.Windows.Media.Imaging;
using PowerInkLib;

namespace ValdeFen
{
	public partial class PageHolder : UserControl
	{
		public PageHolder prevPageHolder;
		public PageHolder nextPageHolder;

		PowerInkCanvas m_canvas;

		public PowerInkCanvas canvas
		{
			get
			{
				return m_canvas;
			}
			set
			{
				m_canvas = value;
			}
		}

		public String strTag { get; set; }
		public String XamlCanvas { get; set; }

		public System.DateTime CreateTime
		{
			get { return mCreatedTime; }
			set { mCreatedTime = value; }
		}

		int m_PageNumber = 0;
		public int PageNumber
		{
			get
			{
				return m_PageNumber;
			}
			set
			{
				// The inequality guard ends the neighbour chain. Setting page 3 sets the next page
				// to 4, which sets its previous page back to 3, and nothing changes there.
				if (m_PageNumber != value)
				{
					m_PageNumber = value;
					TextBlock txtPageNumber = (TextBlock)this.Template.FindName("tbPageNum", this);
					// Before the template is applied, the number is stored but neither the text
					// nor the neighbours update.
					if (txtPageNumber != null)
					{
						txtPageNumber.Text = m_PageNumber.ToString();
						if (nextPageHolder != null)
							nextPageHolder.PageNumber = m_PageNumber + 1;
						if (prevPageHolder != null)
							prevPageHolder.PageNumber = m_PageNumber - 1;
					}
				}
			}
		}

		/// <summary>
		/// Each thumbnail shows its position in the page list: a page put in or taken out, and a
		/// thumbnail first drawn (OnApplyTemplate), number the list's pages again. The numbers are
		/// set directly, not through the neighbour links of PageNumber, which a move or delete
		/// leaves stale.
		/// </summary>
		protected override void OnVisualParentChanged(DependencyObject oldParent)
		{
			base.OnVisualParentChanged(oldParent);
			NumberPages(oldParent as Panel);
			NumberPages(VisualParent as Panel);
		}

		static void NumberPages(Panel list)
		{
			if (list == null) return;
			int number = 0;
			foreach (UIElement child in list.Children)
			{
				PageHolder page = child as PageHolder;
				if (page == null) continue;
				page.m_PageNumber = ++number;
				TextBlock txtPageNumber = (TextBlock)page.Template.FindName("tbPageNum", page);
				if (txtPageNumber != null)
					txtPageNumber.Text = page.m_PageNumber.ToString();
			}
		}

		private DateTime mCreatedTime;
		private string mIconPath;


		public string strImgPath = "";
		public double ImgWidth = 400;
		public double ImgHeight = 225;
		public bool isWrite = false;
		public bool IsBottom = true;
		public bool IsUnit = true;
		public string tail_ptscreen = "";
		/// <summary>
		/// A non-null visual is shown as a uniformly scaled live preview. Null only hides the
		/// rectangle and leaves the brush's previous visual in place.
		/// </summary>
		public void SetBrush(Visual v)
		{
			if (v != null)
			{
				Rectangle rctBrush = (Rectangle)this.Template.FindName("rcVisual", this);
				if (rctBrush != null)
				{
					rctBrush.Visibility = Visibility.Visible;
				}
				VisualBrush visualBrush = (VisualBrush)this.Template.FindName("vbCanvas", this);
				if (visualBrush != null)
				{
					visualBrush.Stretch = Stretch.Uniform;
					visualBrush.Visual = v;
				}
			}
			else
			{
				Rectangle rctBrush = (Rectangle)this.Template.FindName("rcVisual", this);
				if (rctBrush != null)
				{
					rctBrush.Visibility = Visibility.Hidden;
				}
			}
		}


		public PageHolder()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A page with a new, empty canvas of its own.
		/// </summary>
		public PageHolder(int pageNumber, string tag)
			: this()
		{
			m_canvas = new PowerInkCanvas();
			strTag = tag;
			CreateTime = DateTime.Now;
			PageNumber = pageNumber;
		}

		private  void chkUsage_Checked(object sender, RoutedEventArgs e) {

		}

		private void chkUsage_Unchecked(object sender, RoutedEventArgs e) {

		}

		private void UsageDays_UnCheckAll(object sender, RoutedEventArgs e) {

		}


		private void schedDesc_OnLostFocus(object sender, RoutedEventArgs e) {

		}

		/// <summary>
		/// Template parts exist only from here, so an icon path set earlier is loaded now. Errors
		/// are shown in a message box rather than propagated.
		/// </summary>
		public override void OnApplyTemplate() {
			try {
				base.OnApplyTemplate();
				NumberPages(VisualParent as Panel);
				if (!string.IsNullOrEmpty(IconPath) && File.Exists(IconPath) && imgIcon != null) {
					imgIcon.Source = new BitmapImage(new Uri(IconPath));
				}
			} catch (Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
			}
		}


		private void tbox_LostFocus(object sender, RoutedEventArgs e)
		{
			TextBox tboxEvent = sender as TextBox;
			PageName = tboxEvent.Text;
		}
		public string PageName { get; set; }

		public string IconPath
		{
			get
			{
				return mIconPath;
			}
			set
			{
				// Stored first so OnApplyTemplate can load it if the template is not yet applied.
				// A path that is not absolute, and a missing file, are ignored.
				mIconPath = value;
				var icon = this.imgIcon;
				Uri uri;
				if (icon != null && Uri.TryCreate(value, UriKind.Absolute, out uri))
				{
					try
					{
						icon.Source = new BitmapImage(uri);
					}
					catch (FileNotFoundException)
					{

					}
				}
			}
		}


		public Image imgIcon
		{
			get
			{
				// Null until a template is applied.
				if (this.Template == null)
					return null;
				Image icon = (Image)this.Template.FindName("image", this);
				return icon;
			}
		}

		bool mIsSelected = false;
		public bool IsSelected
		{
			set
			{
				mIsSelected = value;
				if (value)
				{
					// Selection is exclusive across all instances through the static savedItem:
					// selecting one deselects the previous one.
					if (savedItem != null && savedItem != this)
						savedItem.IsSelected = false;
					savedItem = this;
				}

				Rectangle trectangle = (Rectangle)this.Template.FindName("rectangle", this);
				if (trectangle == null)
					return;
				if (mIsSelected)
				{
					trectangle.Stroke = Brushes.RoyalBlue;
				}
				else
				{
					trectangle.Stroke = Brushes.Transparent;
				}
			}
			get
			{
				return mIsSelected;
			}
		}

		static PageHolder savedItem;
		FlowDirection m_FlowDirection;
		/// <summary>
		/// Hides the inherited FlowDirection and changes only the icon's direction, not the
		/// control's.
		/// </summary>
		public FlowDirection FlowDirection
		{
			get
			{
				return m_FlowDirection;
			}
			set
			{
				m_FlowDirection = value;
				if (imgIcon != null)
					imgIcon.FlowDirection = value;
			}
		}



	}
}
