/*
 * Fills two list views in the side panel with one button per recognised file in the folder chosen
 * in either of two tree views: the teaching-material tree (ContentLibTreeView into listView) and
 * the clip-art tree (ContentLibTreeView_Clip into listView_Clip). Each button's Tag holds its
 * index in the list, and its image's Tag holds the file path; the image and drag handlers later
 * read these back to select a row or open the file. Both fill loops share now_path, so a newer
 * selection made while the UI is pumped cuts an older loop short. The rest of the class forwards
 * events and exposes controls to PowerInkWindow through plain wrapper methods, and doA03Action
 * plays the panel storyboards and remembers the last action id.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.IO;
using System.Diagnostics;

using System.Printing;

using System.ComponentModel;

using System.Windows.Threading;

/// <summary>
/// PageNavi2018は、ページナビ画面のみの実装を行っているファイルです。
/// </summary>
namespace ValdeFen
{
	/// <summary>
	/// PageNavi2018.xaml の相互作用ロジック
	/// </summary>
	public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
	{
        /// <summary>
        /// Rebuilds listView from the folder stored in the Tag of the selected tree node. It
        /// ignores its arguments and reads ContentLibTreeView.SelectedItem, which is why
        /// TreeViewItem_IsVisibleChanged can call it with nulls.
        /// </summary>
        private void TreeViewItem_Selected(object sender, RoutedEventArgs e)
        {
            // With no library directory set, nothing is listed and the current list is left as it
            // is.
            if (PowerInkWindow.strContentsLibDirectory == null)
            {
                return;
            }
            // Length of the library root, later cut from the front of each path to build the
            // tooltip.
            posContentLibDirStringLen = (RegiHelperSrc.Instance.ContentsLibDirectory).Length;

            try
            {
                TreeViewItem curparent = ContentLibTreeView.SelectedItem as TreeViewItem;
                if (curparent == null)
                {
                    return;
                }

                string fname = curparent.Tag as string;
                // listView.Tag records which folder is listed now, so picking the same folder
                // again (or the panel becoming visible again) does not rebuild the list.
                if (fname == this.listView.Tag as string)
                {
                    return;
                }

                // Set before the loop so the check inside it can see when a later selection has
                // replaced this folder.
                now_path = fname;
                this.listView.Items.Clear();
                this.listView.Tag = fname;

                // A node with no children yet is passed to subDirectoryInspect with 1. A node that
                // already has children toggles open or closed on selection, except while
                // isTreeViewOpening is set through setIsTreeViewOpening and except for the node
                // named "Root".
                if (curparent.Items.Count == 0)
                {
                    PowerInkWindow.Instance.subDirectoryInspect(ref curparent, 1);
                }
                else if (!isTreeViewOpening && curparent.Name != "Root")
                {
                    curparent.IsExpanded = !curparent.IsExpanded;
                }

                // Only files directly in the folder are listed; subfolders appear as tree nodes,
                // not buttons.
                string[] fileNames = Directory.GetFiles(fname);
                string onlyFileName = "";
                if (fileNames.Length > 0)
                {
                    Style btnStyle = this.FindResource("OverRideButtonStyle") as Style;
                    Mouse.OverrideCursor = Cursors.AppStarting;

                    foreach (string p in fileNames)
                    {
                        // Application.DoEvents at the end of each pass lets input run, so another
                        // selection can re-enter this handler and change now_path; this loop then
                        // stops and leaves the list to the newer call.
                        if (fname != now_path)
                        {
                            if (this.listView.Tag as string == fname)
                            {
                                this.listView.Tag = null;
                            }
                            break;
                        }

                        //filename
                        string[] filestr = p.Split('.');

                        ImageSource image1 = null;
                        // The text after the last dot, lowercased, picks the icon. Raster images
                        // get a thumbnail of the file itself; Office, PDF, media and hwp files get
                        // a shared icon for their kind (pptx, pps and pptm all use "ppt"). Any
                        // other extension, or a name with no dot (the whole path then fails every
                        // case), leaves image1 null, and no button is made.
                        switch (filestr[filestr.Length - 1].ToLower())
                        {
                            case "bmp":
                                image1 = PowerInkWindow.Bitmap2ImageSource_Clip(p, "bmp", false);
                                break;
                            case "gif":
                                image1 = PowerInkWindow.Bitmap2ImageSource_Clip(p, "gif", false);
                                break;
                            case "jpg":
                            case "jpeg":
                                image1 = PowerInkWindow.Bitmap2ImageSource_Clip(p, "jpg", false);
                                break;
                            case "png":
                                image1 = PowerInkWindow.Bitmap2ImageSource_Clip(p, "png", false);
                                break;
                            case "ppt":
                            case "pptx":
                            case "pps":
                            case "ppsx":
                            case "pptm":
                                image1 = PowerInkWindow.Bitmap2ImageSource("ppt", "");
                                break;
                            case "xps":
                                image1 = PowerInkWindow.Bitmap2ImageSource("xps", "");
                                break;
                            case "avi":
                                image1 = PowerInkWindow.Bitmap2ImageSource("avi", "");
                                break;
                            case "mov":
                                image1 = PowerInkWindow.Bitmap2ImageSource("mov", "");
                                break;
                            case "mpeg":
                            case "mpg":
                                image1 = PowerInkWindow.Bitmap2ImageSource("mpg", "");
                                break;
                            case "wmv":
                                image1 = PowerInkWindow.Bitmap2ImageSource("wmv", "");
                                break;
                            case "mp4":
                                image1 = PowerInkWindow.Bitmap2ImageSource("mp4", "");
                                break;
                            case "asf":
                                image1 = PowerInkWindow.Bitmap2ImageSource("asf", "");
                                break;
                            case "mp3":
                                image1 = PowerInkWindow.Bitmap2ImageSource("mp3", "");
                                break;
                            case "wma":
                                image1 = PowerInkWindow.Bitmap2ImageSource("wma", "");
                                break;
                            case "wav":
                                image1 = PowerInkWindow.Bitmap2ImageSource("wav", "");
                                break;
                            case "doc":
                            case "docx":
                            case "docm":
                                image1 = PowerInkWindow.Bitmap2ImageSource("doc", "");
                                break;
                            case "xls":
                            case "xlsx":
                            case "xlsm":
                                image1 = PowerInkWindow.Bitmap2ImageSource("xls", "");
                                break;
                            case "pdf":
                                image1 = PowerInkWindow.Bitmap2ImageSource("pdf", "");
                                break;
                            case "hwp":
                                image1 = PowerInkWindow.Bitmap2ImageSource("hwp", "");
                                break;
                        }
                        // Each row is a 200 by 50 button holding a DockPanel: a 50-wide image
                        // cell, then a 150-wide cell for a 148-wide wrapped file name label.
                        if (image1 != null)
                        {
                            Button myButton = new Button();
                            myButton.Style = btnStyle;

                            myButton.IsHitTestVisible = true;

                            DockPanel myStackPanelWrap = new DockPanel();
                            myStackPanelWrap.Width = 200;
                            myStackPanelWrap.Height = 50;

                            Grid imgstrp = new Grid();
                            Grid txtstrp = new Grid();

                            imgstrp.Width = 50;
                            imgstrp.Height = 50;
                            txtstrp.Width = 150;
                            txtstrp.Height = 50;

                            myStackPanelWrap.Tag = p;
                            myButton.Width = 200;
                            myButton.Height = 50;
                            myButton.IsHitTestVisible = true;

                            myButton.MouseDoubleClick += new MouseButtonEventHandler(PowerInkWindow.Instance.myStackPanelWrap_MouseDoubleClick);
                            myButton.Click += new RoutedEventHandler(PowerInkWindow.Instance.myStackPanelWrap_Click);
                            myButton.KeyUp += new System.Windows.Input.KeyEventHandler(PowerInkWindow.Instance.myStackPanelWrap_KeyUp);
                            myButton.StylusButtonDown += new StylusButtonEventHandler(PowerInkWindow.Instance.myStackPanelWrap_StylusButtonDown);

                            // ItemCollection.Add returns the new item's index. The list was
                            // cleared above, so buttons get 0, 1, 2 and so on in the order added.
                            // GetDataFromListBox casts this Tag to int to set SelectedIndex.
                            myButton.Tag = this.listView.Items.Add(myButton);

                            myButton.Content = myStackPanelWrap;

                            // ラベルをつける分のカラム幅を確定する
                            myStackPanelWrap.Children.Add(imgstrp);
                            myStackPanelWrap.Children.Add(txtstrp);

                            imgstrp.VerticalAlignment = VerticalAlignment.Center;

                            System.Windows.Controls.Label txtlabel = new System.Windows.Controls.Label();
                            txtlabel.Background = null;
                            txtlabel.BorderBrush = null;
                            txtlabel.OpacityMask = null;

                            // The label ignores hit testing so presses fall through to the button
                            // beneath it.
                            txtlabel.IsHitTestVisible = false;
                            txtstrp.Children.Add(txtlabel);
                            txtlabel.Width = 148;
                            txtlabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            txtlabel.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            System.Windows.Controls.AccessText accessTextLabel = new System.Windows.Controls.AccessText();

                            accessTextLabel.Width = 148;
                            accessTextLabel.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            txtlabel.Content = accessTextLabel;

                            accessTextLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            accessTextLabel.LineHeight = 20.0;

                            onlyFileName = PowerInkWindow.getOnlyFileName(p);
                            accessTextLabel.Text = onlyFileName;
                            accessTextLabel.TextAlignment = System.Windows.TextAlignment.Left;
                            accessTextLabel.TextWrapping = TextWrapping.WrapWithOverflow;

                            System.Windows.Controls.Image showImage = new System.Windows.Controls.Image();
                            imgstrp.Children.Add(showImage);
                            showImage.Tag = p;
                            showImage.Cursor = Cursors.Hand;
                            // A left press on the icon goes to myButton_PreviewMouseLeftButtonDown
                            // below, which opens the path stored in the image's Tag. Touch and
                            // stylus-leave go to PowerInkWindow.
                            showImage.MouseLeftButtonDown += new MouseButtonEventHandler(myButton_PreviewMouseLeftButtonDown);
                            showImage.TouchDown += new EventHandler<TouchEventArgs>(PowerInkWindow.Instance.myButton_PreviewTouchDown);
                            showImage.StylusLeave += new System.Windows.Input.StylusEventHandler(PowerInkWindow.Instance.myImage_StylusLeave);

                            showImage.Height = 35;
                            showImage.Width = 35;
                            showImage.Source = image1;
                            // Tooltip is the path relative to the library root with SEPA turned
                            // into '/'. For a root of 6 characters and p = root + SEPA + "Math" +
                            // SEPA + "a.png", Substring(6) keeps SEPA + "Math" + SEPA + "a.png",
                            // shown as "/Math/a.png".
                            showImage.ToolTip = p.Substring(posContentLibDirStringLen).Replace(Convert.ToChar(Utils.SEPA), '/');

                            Panel.SetZIndex(showImage, 10);
                        }

                        //捗り
                        System.Windows.Forms.Application.DoEvents();
                        GC.Collect();
                    }

                    // Cleared after the loop whether it ran to the end or broke off on a path
                    // change.
                    Mouse.OverrideCursor = null;
                }
            }
            catch (Exception er)
            {
                // Any failure, such as an unreadable folder, is shown with its stack trace, and
                // the list keeps whatever buttons were already added.
                Mouse.OverrideCursor = null;
                this.listView.Tag = null;
                MessageBox.Show(er.Message + "\n" + er.StackTrace);

                return;
            }
        }
        /// <summary>
        /// Opens the file whose path is in the clicked element's Tag (the icon Image built above).
        /// The teaching-material grid grdCon being visible sends it to fileViewer; otherwise it
        /// goes to fileViewer_Clip.
        /// </summary>
        public void myButton_PreviewMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                FrameworkElement source = e.Source as FrameworkElement;
                string path1 = source.Tag.ToString();

                if (grdCon.Visibility == Visibility.Visible)
                {
                    PowerInkWindow.Instance.fileViewer(sender, path1);
                }
				else
                {
					PowerInkWindow.Instance.fileViewer_Clip(sender, path1);
				}
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message + "\n" + er.StackTrace);
                return;
            }
        }

        private void TreeViewItem_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // On becoming visible the selection is reapplied. The same-folder check in
            // TreeViewItem_Selected makes this a no-op unless the folder changed.
            if ((bool)e.NewValue == true)
            {
                TreeViewItem_Selected(null, null);
            }
        }

        private void ListBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
			// Mouse events promoted from a stylus are skipped here, so pen presses do not start a
			// drag through this path.
			if (e.StylusDevice != null) return;

			ListView parent = (ListView)sender;
			dragSource = parent;
            object data = GetDataFromListBox(dragSource, e.GetPosition(parent));

            if (data != null)
            {
                // DoDragDrop returns only after the drop ends. A completed drop marks the press
                // handled so it goes no further.
                DragDropEffects dde = DragDrop.DoDragDrop(parent, data, DragDropEffects.Move);
                if (dde != DragDropEffects.None)
                {
                    e.Handled = true;
                }
            }
        }
            /// <summary>
            /// Hit-tests the point and walks up the visual tree until the list's container
            /// generator maps an element to an item, which is the row's button. Reaching the list
            /// itself returns null (a press on empty space). isDoubleClicked is cleared first and
            /// also ends the walk with null.
            /// </summary>
            public object GetDataFromListBox(ListBox source, Point point)
            {
                UIElement element = source.InputHitTest(point) as UIElement;
                if (element != null)
                {
                    object data = DependencyProperty.UnsetValue;
                    isDoubleClicked = false;
                    while (data == DependencyProperty.UnsetValue)
                    {
                        data = source.ItemContainerGenerator.ItemFromContainer(element);
                        if (data == DependencyProperty.UnsetValue)
                        {
                            element = VisualTreeHelper.GetParent(element) as UIElement;
                        }
                        if (element == source || isDoubleClicked)
                        {
                            return null;
                        }
                    }

                    if (data != DependencyProperty.UnsetValue)
                    {
                        FrameworkElement item = (FrameworkElement)data;
                        if (item != null)
                        {
                            // The item's Tag is the index stored at creation, and it selects that
                            // row in whichever list is showing, chosen by grdCon.
                            if (grdCon.Visibility == Visibility.Visible)
                            {
                                listView.SelectedIndex = (int)item.Tag;
                            }
                            else
                            {
                                listView_Clip.SelectedIndex = (int)item.Tag;
                            }
                        }

                        return data;
                    }
                }

                return null;
            }

        #region PowerInk操作、情報取得（全ページ縮小モードのみ)
        /// <summary>
        /// These handlers only forward to the same-named methods on PowerInkWindow, and do nothing
        /// while no instance exists.
        /// </summary>
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            if (PowerInkWindow.Instance != null) { PowerInkWindow.Instance.ImageButton_Click(sender, e); }
        }

        private void ImageButton_Initialized(object sender, EventArgs e)
        {
            if (PowerInkWindow.Instance!=null){ PowerInkWindow.Instance.ImageButton_Initialized(sender, e); }
        }


        private void TreeView_Clip_Loaded(object sender, RoutedEventArgs e)
        {
            if (PowerInkWindow.Instance != null) { PowerInkWindow.Instance.TreeView_Clip_Loaded(sender, e); }
        }

        private void TreeViewItem_Clip_Expanded(object sender, RoutedEventArgs e)
        {
            if (PowerInkWindow.Instance != null) { PowerInkWindow.Instance.TreeViewItem_Clip_Expanded(sender, e); }
        }

		/// <summary>
		/// Clip-art version of TreeViewItem_Selected: it lists only bmp, gif, jpg/jpeg and png
		/// files as 81 by 80 thumbnail tiles with no name label and no double-click handler.
		/// </summary>
		public void TreeViewItem_Clip_Selected(object sender, RoutedEventArgs e)
		{
			// Prefix cut from tooltips: the board data directory plus SEPA plus "@ClipArt". It is
			// stored on PowerInkWindow rather than in this control.
			PowerInkWindow.posContentLibDirStringLen_Clip
				= (RegiHelperSrc.Instance.BoardDataDirectory + Utils.SEPA + "@ClipArt").Length;

			try
			{
				TreeViewItem curparent = ContentLibTreeView_Clip.SelectedItem as TreeViewItem;
				if (curparent == null)
				{
					return;
				}

				// Unlike the teaching-material list, this one is cleared on every selection, even
				// of the folder already shown, and before the null-Tag check, so a node without a
				// path leaves the list empty.
				this.listView_Clip.Items.Clear();

				string fname = curparent.Tag as string;
				if (fname != null)
				{
					// Shares now_path with the teaching-material loop, so a selection in either
					// tree stops a fill that is still running in the other.
					now_path = fname;

					// Same expand rule as the other tree, but gated by PowerInkWindow's
					// isTreeViewOpening_Clip flag.
					if (curparent.Items.Count == 0)
					{
						PowerInkWindow.Instance.subDirectoryInspect(ref curparent, 1);
					}
					else if (PowerInkWindow.Instance.isTreeViewOpening_Clip == false && curparent.Name != "Root")
					{
						curparent.IsExpanded = !curparent.IsExpanded;
					}

					string[] fileNames = Directory.GetFiles(fname);
					if (fileNames.Length > 0)
					{
						Style btnStyle = this.FindResource("OverRideButtonStyle") as Style;
						Mouse.OverrideCursor = Cursors.AppStarting;
						
						foreach (string p in fileNames)
						{
							if (fname != now_path)
							{
								break;
							}

							string[] filestr = p.Split('.');

							ImageSource image1 = null;
							switch (filestr[filestr.Length - 1].ToLower())
							{
								case "bmp":
									// true is passed here where the teaching-material list passes
									// false for the same image types.
									image1 = PowerInkWindow.Bitmap2ImageSource_Clip(p, "bmp", true);
									break;
								case "gif":
									image1 = PowerInkWindow.Bitmap2ImageSource_Clip(p, "gif", true);
									break;
								case "jpg":
								case "jpeg":
									image1 = PowerInkWindow.Bitmap2ImageSource_Clip(p, "jpg", true);
									break;
								case "png":
									image1 = PowerInkWindow.Bitmap2ImageSource_Clip(p, "png", true);
									break;
							}

							if (image1 != null)
							{
								Button myButton = new Button();
								myButton.Style = btnStyle;
								myButton.IsHitTestVisible = true;

								DockPanel myStackPanelWrap = new DockPanel();
								myStackPanelWrap.Width = 81;
								myStackPanelWrap.Height = 80;
								Grid imgstrp = new Grid();
								imgstrp.Width = 80;
								imgstrp.Height = 80;

								myStackPanelWrap.Tag = p;
								myButton.Width = 81;
								myButton.Height = 80;
								myButton.IsHitTestVisible = true;

								myButton.Click += new RoutedEventHandler(PowerInkWindow.Instance.myStackPanelWrap_Click);
								myButton.KeyUp += new System.Windows.Input.KeyEventHandler(PowerInkWindow.Instance.myStackPanelWrap_KeyUp);
								myButton.StylusButtonDown += new StylusButtonEventHandler(PowerInkWindow.Instance.myStackPanelWrap_StylusButtonDown);

								// Index Tag as in the other list, read back by GetDataFromListBox
								// when listView_Clip is the one showing.
								myButton.Tag = this.listView_Clip.Items.Add(myButton);

								myButton.Content = myStackPanelWrap;

								// ラベルをつける分のカラム幅を確定する
								myStackPanelWrap.Children.Add(imgstrp);
								imgstrp.VerticalAlignment = VerticalAlignment.Center;

								System.Windows.Controls.Image showImage = new System.Windows.Controls.Image();
								imgstrp.Children.Add(showImage);
								showImage.Tag = p;
								showImage.Cursor = Cursors.Hand;
								// Unlike the teaching-material icons, a press here goes straight
								// to PowerInkWindow's handler, not to this class's
								// myButton_PreviewMouseLeftButtonDown.
								showImage.MouseLeftButtonDown += new MouseButtonEventHandler(PowerInkWindow.Instance.myButton_PreviewMouseLeftButtonDown);
								showImage.TouchDown += new EventHandler<TouchEventArgs>(PowerInkWindow.Instance.myButton_PreviewTouchDown);
								showImage.StylusLeave += new System.Windows.Input.StylusEventHandler(PowerInkWindow.Instance.myImage_StylusLeave);

								showImage.Height = 70;
								showImage.Width = 70;
								showImage.Source = image1;
								showImage.ToolTip = p.Substring(PowerInkWindow.posContentLibDirStringLen_Clip).Replace(Convert.ToChar(Utils.SEPA), '/');

								Panel.SetZIndex(showImage, 1);

							}

							//捗り
							System.Windows.Forms.Application.DoEvents();
							// Collects up to the generation this control currently lives in.
							GC.Collect(GC.GetGeneration(this));
						}

						Mouse.OverrideCursor = null;
					}

				}
			}
			catch (Exception er)
			{
				Mouse.OverrideCursor = null;
				MessageBox.Show(er.Message + "\n" + er.StackTrace);
				return;
			}
		}

		private void TreeViewItem_Clip_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
		}

		private void listView_Clip_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.Space)
			{
				Button button = listView_Clip.SelectedItem as Button;
				object tag = button != null ? button.Content : null;
			}
		}
        #endregion

        #region PowerInkPopup実装

		/// <summary>
		/// The IPageNaviPopup members below forward under separate names to the control's own
		/// properties, methods and named parts, so PowerInkWindow can drive the panel through the
		/// interface.
		/// </summary>
		public BindingExpressionBase SetBinding2(DependencyProperty dp, BindingBase binding)
		{
			return SetBinding(dp, binding);
		}

		/// <summary>
		/// Returns 1 for both true and false.
		/// </summary>
		public int getX(bool v)
		{
			switch (v)
			{
				default:	return 1;
				case true:	return 1;
			}
		}

		public bool getIsVisible2()
		{
			return IsVisible;
		}

        public TreeView getContentLibTreeView()
        {
            return ContentLibTreeView;
        }
        
        public TreeView getContentLibTreeView_Clip()
        {
            return ContentLibTreeView_Clip;
        }

        public ListView getListView()
        {
            return listView;
        }

        public ListView getListView_Clip()
        {
            return listView_Clip;
        }

		public void setIsTreeViewOpening(bool b)
		{
			isTreeViewOpening = b;
		}

		/// <summary>
		/// 可視状態を変更する
		/// </summary>
		/// <param name="v"></param>
		public void setVisibility2(Visibility v)
		{
			Visibility = v;
		}

		/// <summary>
		/// 可視状態を取得する
		/// </summary>
		public Visibility getVisibility2()
		{
			return Visibility;
		}

		public void setGrdCon_Visibility(Visibility v)
		{
		}

		public void setGrdClip_Visibility(Visibility v)
		{
		}

		public void showConClip_Con_Click(object sender, RoutedEventArgs e)
		{
		}

		public bool getIsFocused()
		{
			return IsFocused;
		}

		public void Focus2()
		{
			Focus();
		}

		public bool getGrdCon_Visibility()
		{
			return grdCon.IsVisible;
		}

		public void setIsDoubleClicked(bool v)
		{
			isDoubleClicked = v;
		}

		public bool DragSubProcess_call(RoutedEventArgs e, ListView parent, ref Point lclPoint)
		{
			return DragSubProcess(e, parent, ref lclPoint);
		}

		public bool DragSubProcess(RoutedEventArgs e, ListView parent, ref Point lclPoint)
		{
			bool ret = false;
			// Presses less than 60 scaled pixels from the left edge never start a drag. With
			// ScaleX of 1.5 the cut-off is 90, so a point at X = 80 returns false at once.
			if (lclPoint.X < 60 * PageNaviWindow_Scale.ScaleX) { return ret; }

			// Resolves the item under the point against PowerInkWindow's dragSource list, not this
			// control's dragSource field, then drags it as a move. It returns true only when the
			// drop ends with an effect other than None, and then also marks the event handled.
			object data = GetDataFromListBox(PowerInkWindow.Instance.dragSource, lclPoint);
			if (data != null)
            {
                DragDropEffects dde = DragDrop.DoDragDrop(parent, data, DragDropEffects.Move);
                if (dde != DragDropEffects.None)
                {
					e.Handled = true;
					ret = true;
				}
            }
			return ret;
		}

		public void CaptureMouse_call() { CaptureMouse(); }
		public void CaptureStylus_call() { CaptureStylus(); }
		public void ReleaseMouseCapture_call() { ReleaseMouseCapture(); }
		public void ReleaseStylusCapture_call() { ReleaseStylusCapture(); }

		public void setListView_SelectedIndex(int v)
		{
			listView.SelectedIndex = v;
		}

		public void setListView_Clip_SelectedIndex(int v)
		{
			listView_Clip.SelectedIndex = v;
		}
		public object getListView_SelectedItem()
		{
			return listView.SelectedItem;
		}
		public object getListView_Clip_SelectedItem()
		{
			return listView_Clip.SelectedItem;
		}
        #endregion


        #region moveGrids
        /// <summary>
        /// An act_id of -1 disables both page-list radio buttons. While grdPageInfo is not
        /// collapsed, 1 returns early if rdoPageList is already disabled, and any other id enables
        /// both. Each new positive id plays its storyboard. Repeating the last id with orHide hides
        /// the panel and resets oldActId to -1, so the next call with a positive id animates again.
        /// </summary>
        public void doA03Action(int act_id, bool orHide = false)
        {

            //pageから起動できないようにする。
            if (act_id == -1)
            {
                rdoPageList.IsEnabled = false;
                rdoPageList2.IsEnabled = false;
            }
            else if (grdPageInfo.Visibility != Visibility.Collapsed)
            {
                if (act_id == 1)
                {
                    if (rdoPageList.IsEnabled)
                    {
                        rdoPageList.IsEnabled = true;
                        rdoPageList2.IsEnabled = true;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    //ページから起動できるようにする。
                    rdoPageList.IsEnabled = true;
                    rdoPageList2.IsEnabled = true;
                }

            }

            if (oldActId != act_id)
            {
                if (0 < act_id)
                {
                    // The key is built left to right, so the id appears twice: act_id 2 gives
                    // "sbMain2" then "sbMain22". Begin(this) runs it against this control's named
                    // elements.
                    Storyboard sb_bg_from_null = this.FindResource("sbMain" + act_id + act_id) as Storyboard;
                    sb_bg_from_null.Begin(this);
                }
                // Recorded even when no storyboard ran (0 or -1), so a repeat of that id falls
                // into the hide-or-keep branch.
                oldActId = act_id;
            }
            else
            {
                if (orHide == true)
                {
                    Visibility = Visibility.Hidden;
                    oldActId = -1;
                }
                else
                {
                    oldActId = act_id;
                }
            }
        }

        /// <summary>
        /// Stores a vertical offset in offsetPtY; nothing shown here reads it.
        /// </summary>
        public void setOffsetY(double y) { offsetPtY = y; }

		public void setPageDocuFileSubFolder(string s) { PageDocuFileSubFolder = s; }

		//------------------------------------------------
		// getter, setter
		//------------------------------------------------
		public ScrollViewer getScrollview() { return scrollview; }

		/// <summary>
		/// Getter and setter for the deletedNeededFileName field; other code reads and writes it
		/// through these.
		/// </summary>
		public string getDeletedNeededFileName() { return deletedNeededFileName; }
		public void setDeletedNeededFileName(string s) { deletedNeededFileName = s; }
		#endregion
	}
}
