using PenTouchCommon;
using PowerInkLib;
/*
 * Keeps the board's page list as thumbnails in a wrap panel inside a scroll viewer, saves the
 * whole list to a board data file, and imports converted office documents page by page. Thumbnails
 * are JPEG files cached in a dictionary that maps each icon path to a "strokes_children" count
 * signature, so a page is re-rendered only when its counts (or its modified flag) change. Saving a
 * page stores its canvas as XAML in the PageHolder, and saving the board serializes the whole
 * panel of holders. An import runs the selection dialog, converts the document, opens the
 * resulting XPS and starts a 100 ms dispatcher timer, and a new import waits until the flag
 * xpsTimer_is_null is true again.
 */
namespace ValdeFen
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Input;
	using System.Windows.Threading;
	using System.IO;
	using System.ComponentModel;
	using System.Windows.Documents;
	using System.Windows.Xps.Packaging;
	using System.Windows.Markup;
	using System.Windows.Media.Imaging;
	using System.Threading;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using Timer = System.Threading.Timer;
	using Localization;

	using Path = System.IO.Path;

	/// <summary>
	/// 페이지 네비게이션
	/// </summary>
	public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
	{
		/// <summary>
		/// Works like the instance overload through the shared Instance, but decides only on the
		/// count signature and ignores IsModified. For a canvas with 5 strokes and 2 children the
		/// signature is "5_2": if the cached entry is "5_2" the old path is returned unchanged,
		/// otherwise the entry is overwritten before the steps below.
		/// </summary>
		public static String MakePageIcon_static(PowerInkCanvas FilePath, double w, double h, String oldIconPath)
		{
			// if already exists and updated
			if (!String.IsNullOrEmpty(oldIconPath) && Instance.getDictIconFileThumbList().ContainsKey(oldIconPath))
			{
				if (Instance.getDictIconFileThumbList()[oldIconPath] == FilePath.Strokes.Count + "_" + FilePath.Children.Count)
				{
					return oldIconPath;
				}
				Instance.getDictIconFileThumbList()[oldIconPath] = FilePath.Strokes.Count + "_" + FilePath.Children.Count;
			}

			// if file not in thumb delete
			if (oldIconPath != null)
			{
				// Only generated thumbnails contain "thumb" in their name (see the file name built
				// in MakePageIcon), so fixed icons such as width.png or height.png are never
				// deleted here.
				if (oldIconPath.IndexOf("thumb") > -1)
				{
					try
					{
						Instance.getDictIconFileThumbList().Remove(oldIconPath);
						File.Delete(oldIconPath);
					}
					catch (IOException) { }
				}
			}

			// generate icon and record it
			String result = Instance.MakePageIcon(FilePath, w, h);
			// Dictionary.Add throws on a duplicate key, so this relies on each generated file name
			// being new.
			Instance.getDictIconFileThumbList().Add(result, FilePath.Strokes.Count + "_" + FilePath.Children.Count);
			return result;
		}

		public Dictionary<String, String> getDictIconFileThumbList() { return this.dictIconFileThumbList; }
		/// <summary>
		/// Returns the cached icon only when the page is unmodified and its signature still
		/// matches; otherwise it updates the entry, clears IsModified, deletes the old generated
		/// file and its entry, then renders a new icon and records its signature.
		/// </summary>
		public String MakePageIcon(PowerInkCanvas FilePath, double w, double h, String oldIconPath)
		{
			// if already exists and updated
			if (!String.IsNullOrEmpty(oldIconPath) && dictIconFileThumbList.ContainsKey(oldIconPath) )
			{
				if (FilePath.IsModified == false && dictIconFileThumbList[oldIconPath] == FilePath.Strokes.Count + "_" + FilePath.Children.Count)
				{
					return oldIconPath;
				}
				dictIconFileThumbList[oldIconPath] = FilePath.Strokes.Count + "_" + FilePath.Children.Count;
				FilePath.IsModified = false;
			}

			// if file not in thumb delete
			if (oldIconPath != null)
			{
				if (oldIconPath.IndexOf("thumb") > -1)
				{
					try
					{
						dictIconFileThumbList.Remove(oldIconPath);
						File.Delete(oldIconPath);
					}
					catch (IOException) { }
				}
			}

			// generate icon and record it
			String result = MakePageIcon(FilePath, w, h);
			dictIconFileThumbList.Add(result, FilePath.Strokes.Count + "_" + FilePath.Children.Count);
			return result;
		}

		/// <summary>
		/// Renders the canvas into a JPEG that fits inside w by h while keeping its aspect ratio,
		/// writes it under the data root's page folder, and returns its path.
		/// </summary>
		public String MakePageIcon(PowerInkCanvas dc, double w, double h)
		{
			String tmpImagePath = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder;
			if (!Directory.Exists(tmpImagePath))
			{
				Directory.CreateDirectory(tmpImagePath);
			}

			// The "thumb" prefix is what the delete checks above rely on; the timestamp and tick
			// count make each call produce a different name.
			String iconFile = tmpImagePath + Utils.SEPA + "thumb" + nowDateTime + CNativeWIN32.TickMillis() + ".jpg";
			double dcW = dc.Width;
			double dcH = dc.Height;
			double dividor = w / dcW;
			double tmp2 = h / dcH;
			// The smaller of the two ratios is used so both sides fit. Example: a 1600x900 canvas
			// with w=400 and h=300 gives 0.25 and 0.333, so 0.25 is used and the bitmap is
			// 400x225.
			double divideMax = (dividor > tmp2) ? tmp2 : dividor;
			RenderTargetBitmap bmp = new RenderTargetBitmap((int)Math.Ceiling(dcW * divideMax),
				(int)Math.Ceiling(dcH * divideMax), 0, 0, PixelFormats.Pbgra32);

			DrawingVisual dv = new DrawingVisual();
			using (DrawingContext dc2 = dv.RenderOpen())
			{
				// Measuring and arranging at the canvas's own size gives it a layout before the
				// VisualBrush snapshot, so a canvas not yet laid out does not render empty.
				dc.Measure(new System.Windows.Size(dc.Width, dc.Height));
				dc.Arrange(new Rect(new System.Windows.Size(dc.Width, dc.Height)));

				VisualBrush brush = new VisualBrush(dc);
				brush.Stretch = Stretch.Uniform;
				dc2.DrawRectangle(brush, null, new Rect(new System.Windows.Point(0, 0), new System.Windows.Size(dcW, dcH)));
				dc2.Close();
			}
			// The drawing is made at full canvas size and scaled here to match the reduced bitmap
			// size.
			dv.Transform = new ScaleTransform(divideMax, divideMax);
			bmp.Render(dv);
			JpegBitmapEncoder png = new JpegBitmapEncoder();
			png.Frames.Add(BitmapFrame.Create(bmp));
			Stream stm = File.Create(iconFile);
			try
			{
				png.Save(stm);
			}
			finally
			{
				stm.Close();
			}
			stm.Dispose();
			// Clears and drops the render objects and forces a collection, so repeated thumbnail
			// renders do not keep large bitmaps alive.
			bmp.Clear();
			bmp = null;
			dv.Children.Clear();
			dv = null;
			png = null;
			stm = null;
			GC.Collect();
			return iconFile;
		}

		/// <summary>
		/// Inserts the holder right after the selected page and makes it the new selection. With no
		/// selection IndexOf returns -1, so the page goes in at position 0 and gets PageNumber 1.
		/// </summary>
		public PageHolder InsertNewCanvas(PageHolder sli, PowerInkCanvas dc)
		{
			if (m_selectedPageHolder != null)
				m_selectedPageHolder.IsSelected = false;

			int idxWhere = ((WrapPanel)scrollview.Content).Children.IndexOf(m_selectedPageHolder) + 1;

			sli.CreateTime = DateTime.Now;
			sli.Margin = new Thickness(1);
			sli.XamlCanvas = XamlWriter.Save(dc);
			((WrapPanel)scrollview.Content).Children.Insert(idxWhere, sli);
			sli.PageNumber = idxWhere + 1;

			if (sli.ApplyTemplate())
			{
				if (dc.Background is ImageBrush)
				{
					sli.IconPath = MakePageIcon(((ImageBrush)dc.Background).ImageSource.ToString().Replace("file:///", ""),
							400, 300, sli.IconPath);
				} else
				{
					if (dc.Children.Count > 0)
					{
						if (dc.Children[0] is System.Windows.Controls.Image)
						{
							Image backImg = dc.Children[0] as System.Windows.Controls.Image;
							sli.IconPath = MakePageIcon((backImg.Source).ToString().Replace("file:///", ""),
									400, 300, sli.IconPath);
						} else
						{
							sli.IconPath = MakePageIcon(dc, 400, 300, sli.IconPath);
						}
					} else
					{
						sli.IconPath = MakePageIcon(dc, 400, 300, sli.IconPath);
					}
				}
			}

			sli.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
			sli.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);

			m_selectedPageHolder = sli;
			m_selectedPageHolder.IsSelected = true;
			NotifyPropertyChanged("PageCount");
			return sli;
		}

		/// <summary>
		/// Appends the page at the end without changing the selection, unlike InsertNewCanvas.
		/// </summary>
		public PageHolder AddNewCanvas(PowerInkCanvas dc)
		{
			PageHolder sli = new PageHolder();
			sli.CreateTime = DateTime.Now;
			sli.Margin = new Thickness(1);
			sli.XamlCanvas = XamlWriter.Save(dc);
			((WrapPanel)scrollview.Content).Children.Add(sli);
			if (sli.ApplyTemplate())
			{
				sli.IconPath = MakePageIcon(dc, 400, 300, sli.IconPath);
			}
			sli.OnApplyTemplate();

			sli.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
			sli.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);
			NotifyPropertyChanged("PageCount");
			return sli;
		}

		/// <summary>
		/// Scrolling happens only while the panel is shown.
		/// </summary>
		public void ScrollToItem(FrameworkElement element)
		{
			if (this.Visibility == Visibility.Visible)
				element.BringIntoView();
		}
		/// <summary>
		/// Returns the scroll offset that puts the child's bottom edge at the viewport's bottom,
		/// clamped at 0. Example: offset 100, child bottom 500 and viewport height 400 give 200.
		/// </summary>
		private double GetVerticalOffset(FrameworkElement child, ScrollViewer scrollViewer)
		{
			GeneralTransform gt = child.TransformToVisual(scrollViewer);
			Point topPoint = gt.Transform(new Point(child.Margin.Left, child.Margin.Top));
			Rect childRectangle = new Rect(topPoint.X, topPoint.Y, child.Width, child.Height);
			double resultOffset = scrollViewer.VerticalOffset + (childRectangle.Bottom - scrollViewer.ViewportHeight);
			if (resultOffset < 0)
			{
				return 0;
			}
			return resultOffset;
		}

		#region save

		/// <summary>
		/// Uses the IsUnit and IsBottom flags already stored on the holder without recomputing
		/// them; only unit pages get a rendered thumbnail, and strip pages get a fixed image under
		/// the application root.
		/// </summary>
		public static void SaveCanvas_Static(PageHolder curSli, PowerInkCanvas dc)
		{
			if (curSli == null) return;

			if (curSli.IsUnit)
			{
				curSli.IconPath = MakePageIcon_static(dc, 400, 300, curSli.IconPath);
			}
			else
			{
				String appRootPath = RegiHelperSrc.Instance.AppRootPath;
				if (curSli.IsBottom == true)
				{
					curSli.IconPath = appRootPath + Utils.SEPA + "height.png";
				}
				else
				{
					curSli.IconPath = appRootPath + Utils.SEPA + "width.png";
				}
			}

			curSli.XamlCanvas = XamlWriter.Save(dc);
		}

		public void SaveCanvas(PageHolder curSli, PowerInkCanvas dc)
		{
			if (curSli == null) return;

			// DoEvents lets pending rendering run so the thumbnail shows the latest strokes.
			if (dc.IsModified)
			{
				dc.InvalidateVisual();
				System.Windows.Forms.Application.DoEvents();
			}
			// Effects on background images are removed before the snapshot and serialization;
			// ApplyEffectAll at the end applies them again to the live window.
			Image[] backimgs = dc.getBackgroundImages(0);
			if (backimgs != null)
			{
				for (int i = 0; i < backimgs.Count(); i++)
				{
					Image backimg = backimgs[i];
					backimg.Effect = null;
				}
			}

			// Sets the page kind from the width/height ratio: 3000x1000 gives 3.0, a horizontal
			// strip; 800x2400 gives 0.33, a vertical (bottom) strip; anything between is a normal
			// unit page. A zero height with a non-zero width gives infinity and counts as
			// horizontal.
			Double whRatioForResizeSplitter = dc.Width / dc.Height;

			// 20150820 vertical changed
			if (2.5 <= whRatioForResizeSplitter)
			{
				curSli.IsUnit = false;
				curSli.IsBottom = false;
			}
			else if (whRatioForResizeSplitter <= 0.4)
			{
				curSli.IsUnit = false;
				curSli.IsBottom = true;
			}
			else
			{
				curSli.IsUnit = true;
			}

			if (curSli.IsUnit)
			{
				curSli.IconPath = MakePageIcon(dc, 400, 300, curSli.IconPath);
			}
			else
			{
				String appRootPath = RegiHelperSrc.Instance.AppRootPath;

				if (curSli.IsBottom == true)
				{
					curSli.IconPath = appRootPath + Utils.SEPA + "height.png";
				}
				else
				{
					curSli.IconPath = appRootPath + Utils.SEPA + "width.png";
				}
			}
			curSli.XamlCanvas = XamlWriter.Save(dc);

			PowerInkWindow.Instance.ApplyEffectAll();
		}

		/// <summary>
		/// Timer callback that runs once: it disposes its own timer, then under a lock on the
		/// navigator removes the pending file from the icon cache and from disk and clears the
		/// pending name. Any exception is swallowed, so a locked file stays on disk.
		/// </summary>
		private static void idleDelete(object state)
		{
			try
			{
				Timer timer = (Timer)state;
				timer.Dispose();
				try
				{
					IPageNaviPopup PageNaviWindow;
					lock (PageNaviWindow = Instance)
					{
						if (!String.IsNullOrEmpty(Instance.getDeletedNeededFileName()))
						{
							Instance.getDictIconFileThumbList().Remove(Instance.getDeletedNeededFileName());
							File.Delete(Instance.getDeletedNeededFileName());
							Instance.setDeletedNeededFileName("");
						}
					}
				}
				catch (SynchronizationLockException) { }
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Asks for a new file name and writes every page to it. The working file is tmp.bdf in the
		/// board data directory; when pages exist and the board already has another file, the user
		/// must confirm, otherwise a one-time notice is shown unless it is turned off.
		/// </summary>
		public void SaveToNewFile()
		{
			PowerInkWindow mw = (PowerInkWindow)(Application.Current.MainWindow);
			if (mw == null) return;

			String tmpBDFfile = RegiHelperSrc.Instance.BoardDataDirectory;
			tmpBDFfile = Path.Combine(tmpBDFfile, "tmp.bdf");

			if (this.PageCount > 0)
			{
				if (this.PageDocuFile != null && this.PageDocuFile != tmpBDFfile)
				{
					String strSaveBdfAlreadyBdf = (string)LocalizationManager.LocalizationProvider.GetValue("Save.BdfAlreadySave") + "\n[file: " + this.PageDocuFile + "]";
					if (Utils.MessageBoxShowOCQ(strSaveBdfAlreadyBdf) == MessageBoxResult.Cancel)
					{
						return;
					}
				}
				else
				{
					if (!PowerInkWindow.Instance.bDoNotNotiBDFfirst)
					{
						String strSaveBdfNotification = (string)LocalizationManager.LocalizationProvider.GetValue("Save.BdfNotification");
						Utils.MessageBoxShowI(strSaveBdfNotification);
					}
				}
			}
			Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
			dlg.DefaultExt = "*.bdf";
			dlg.InitialDirectory = PowerInkConfig.DataRootPath;
			dlg.Filter = "Board Data File (*.bdf)|*.bdf";

			// The suggested name replaces tmp.bdf with a timestamped name, so the working file
			// itself is not offered.
			if (this.mCurFileDoc != null)
				dlg.FileName = this.mCurFileDoc.Replace("tmp.bdf", "tmp" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bdf");
			else
				dlg.FileName = "tmp" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bdf";

			dlg.AddExtension = true;

			this.Visibility = Visibility.Hidden;
			try
			{
				if (dlg.ShowDialog(PowerInkWindow.Instance) != true)
				{
					this.Visibility = Visibility.Visible;
					return;
				}
			}
			catch (Exception ex)
			{
				Utils.MessageBoxShow("File Open Error : " + ex.Message);
				this.Visibility = Visibility.Visible;
				return;
			}

			// The working file name and the clip art file name are refused, and the dialog is
			// shown again until another name is chosen or the user cancels.
			while (dlg.FileName.IndexOf("\\tmp.bdf") > -1)
			{
				String tmp = (string)LocalizationManager.LocalizationProvider.GetValue("Save.BDFfileNameWrong");
				Utils.MessageBoxShow(tmp);
				if (dlg.ShowDialog(PowerInkWindow.Instance) != true)
				{
					this.Visibility = Visibility.Visible;
					return;
				}
			}
			while (dlg.FileName.IndexOf("\\tmp.bdf") > -1 || dlg.FileName.IndexOf("\\@ClipArt.bdf") > -1)
			{
				String tmp = (string)LocalizationManager.LocalizationProvider.GetValue(dlg.FileName.IndexOf("\\tmp.bdf") > -1 ? "Save.BDFfileNameWrong" : "Save.BDFfileNameError");
				Utils.MessageBoxShow(tmp);
				if (dlg.ShowDialog(PowerInkWindow.Instance) != true)
				{
					this.Visibility = Visibility.Visible;
					return;
				}
			}

			PageDocuFile = dlg.FileName;
			this.Visibility = Visibility.Visible;

			// Strokes are flushed and the current canvas is written back into its holder first, so
			// the page being edited is included in the file.
			mw.flushStrokesAll(null, null);
			SaveCanvas(mw.CurSli, mw.canvas);
			StreamWriter fw = new StreamWriter((PageDocuFile));

			// workaround: canvas's children are on same element
			try
			{
				// Each page's XAML is parsed, prepared and written back, and its icon path is
				// repaired before the panel is saved. A parse error stops this loop for the
				// remaining pages, but the file is still written.
				foreach (PageHolder sli in ((WrapPanel)scrollview.Content).Children)
				{
					PowerInkCanvas delCanvas = System.Windows.Markup.XamlReader.Parse(sli.XamlCanvas) as PowerInkCanvas;
					mw.PrepareCanvasToStart(delCanvas);
					sli.XamlCanvas = XamlWriter.Save(delCanvas);

					sli.IconPath = mw.repairBdfIcon(sli.IconPath);
				}
			}
			catch (XamlParseException) {}
			// The file holds the XAML of the whole wrap panel, that is every PageHolder with its
			// XamlCanvas and IconPath.
			try
			{
				XamlWriter.Save(this.scrollview.Content, fw);
			}
			finally
			{
				fw.Close();
			}

			// 저장도중에 치운거 보여준다.
			Action LambdaPivotTimerRunEvent = () =>
			{
				mw.PrepareCanvasToStart(mw.canvas);
			};
			// The live canvas is prepared again after saving and the selected page is raised
			// through the page-changed handlers.
			mw.Dispatcher.Invoke(LambdaPivotTimerRunEvent);
			pageChangedHandlers(m_selectedPageHolder);
		}

		/// <summary>
		/// Writes the current canvas back into its holder only when it was modified, then continues
		/// with the menu save handler.
		/// </summary>
		public void SaveToFile()
		{
			PowerInkWindow mw = (PowerInkWindow)(Application.Current.MainWindow);
			if (mw == null) return;

			if (mw.CurSli != null && mw.canvas.IsModified)
			{
				mw.flushStrokesAll(null, null);
				SaveCanvas(mw.CurSli, mw.canvas);
			}

			miSave_Click(null, null);

		}
		#endregion
		#region Header Buttons
		/// <summary>
		/// Handlers added to PageChanged are stored in pageChangedHandlers, which the delete and save code invokes
		/// with the page to show.
		/// </summary>
		public event PageNavi2018.PageChangedHandler PageChanged
		{
			add { pageChangedHandlers += value; }
			remove { pageChangedHandlers -= value; }
		}
		public event PageNavi2018.PageImportHandler PageImporting
		{
			add { pageImportingHandlers += value; }
			remove { pageImportingHandlers -= value; }
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Visibility = Visibility.Hidden;
		}
		private void btnSavePage_Click(object sender, RoutedEventArgs e)
		{
			SaveCurPage();

		}

		/// <summary>
		/// A null sender means a call from code: the confirmation and the gray overlay are skipped
		/// and the delete always runs if a page is selected.
		/// </summary>
		public void btnDeletePage_Click(object sender, RoutedEventArgs e)
		{
			btnDeletePage.Opacity = 0;
			btnDeletePage.Opacity = 1;

			PowerInkWindow mw = (PowerInkWindow)(Application.Current.MainWindow);
			if (this.m_selectedPageHolder == null) return;

			String tmp = (string)LocalizationManager.LocalizationProvider.GetValue("Msg.DeleteOnePageQuestion");
			if (this.PageCount > 0 || sender == null)
			{
				if (sender != null)
				{
					PowerInkWindow.Instance.grayedGrid.Visibility = Visibility.Visible;
				}

				if (sender == null || Utils.MessageBoxShowYN(tmp) == MessageBoxResult.Yes)
				{
					if (btnUseVisualBrush.IsChecked.Value) {
						this.m_selectedPageHolder.SetBrush(null);
					}

					WrapPanel wp = (WrapPanel)(scrollview.Content);

					int pos = wp.Children.IndexOf(this.m_selectedPageHolder);
					this.m_selectedPageHolder.IsSelected = false;
					dictIconFileThumbList.Remove(this.m_selectedPageHolder.IconPath);
					if (!String.Equals(m_selectedPageHolder.tail_ptscreen, "") && removedTailPtscreenHandlers != null) {
						removedTailPtscreenHandlers(m_selectedPageHolder.tail_ptscreen);
					}
					wp.Children.Remove(this.m_selectedPageHolder);
					// After removal the same position stays selected, or the last page if the
					// deleted one was last. Example: deleting index 4 of 5 pages leaves 4 pages,
					// so index 3 is selected; deleting the only page gives -1 and raises the page
					// change with null.
					if (pos >= wp.Children.Count)
						pos = wp.Children.Count - 1;
					if (pos >= 0)
					{
						this.m_selectedPageHolder = (PageHolder)wp.Children[pos];
						this.m_selectedPageHolder.IsSelected = true;
						pageChangedHandlers(this.m_selectedPageHolder);
					}
					else
					{
						pageChangedHandlers(null);
					}

					NotifyPropertyChanged("PageCount");
					mw.PolygonBrushInit();
				}

				PowerInkWindow.Instance.grayedGrid.Visibility = Visibility.Collapsed;
			}
		}

		#endregion
		#region office iteraction

		/// <summary>
		/// Lets the user pick all pages or a range, converts the document, then either passes a PDF
		/// on to ImportDocFile or opens the XPS result and starts the timer that imports its pages.
		/// </summary>
		public void ImportPptToXps(string docPath)
		{
			if (!PenTouchCommon.Cmd.useFirstDoc)
			{
				windowOpenDocSel dialog = new windowOpenDocSel(this, 2018);
				windowOpenDocSel.CurrentInstance = dialog;
				if (dialog.ShowDialog() != true)
				{
					dialog = null;

					Action LambdaPivotTimerRunEvent = () =>
					{
						PowerInkWindow.Instance.canvas.InvalidateVisual();
					};
					PowerInkWindow.Instance.Dispatcher.Invoke(LambdaPivotTimerRunEvent);

					return;
				}

				RegiHelperSrc.Instance.isScaleFixMode = false;

				// A part range that runs from the first entry to the last is treated as the whole
				// document.
				if (dialog.rdoPart.IsChecked == true && dialog.cboFromPage.SelectedIndex == 0
					&& dialog.cboToPage.SelectedIndex == dialog.cboToPage.Items.Count - 1)
				{
					dialog.rdoAll.IsChecked = true;
				}
				PrintPageSetting(dialog);

				dialog = null;
			}
			else
			{
				this.IsCombineDocument = false;
			}


			Process myAniGif = null;

			String xpsDocFile = "";
			try
			{
				xpsDocFile = PptToXps(docPath);
				if (xpsDocFile == "")
				{
					return;
				}

				String[] extArr = xpsDocFile.Split('.');
				if (extArr[extArr.Length - 1] == "pdf")
				{
					FileInfo fi = new FileInfo(xpsDocFile);
					if (fi.Exists)
					{
						// A PDF in a tmp folder converted from a PowerPoint file sets
						// bSkipPopupForPDF before the PDF import.
						if (xpsDocFile.IndexOf(@"\tmp\") > -1)
						{
							if (xpsDocFile.ToLower().IndexOf(".ppt.pdf") > -1 || xpsDocFile.ToLower().IndexOf(".pptx.pdf") > -1)
							{
								bSkipPopupForPDF = true;
							}
						}
						ImportDocFile(xpsDocFile);
					}
				}
				else if (xpsTimerIsNullWaitWhile())
				{
					Boolean cancel = false;

					myAniGif = PowerInkWindow.playAniGif(myAniGif);

					xpsFilePath = xpsDocFile;
					xpsDoc = new XpsDocument(xpsFilePath, FileAccess.Read); docSeq = null;

					bool bXpsRead = false;
					try
					{
						docSeq = xpsDoc.GetFixedDocumentSequence();
						bXpsRead = true;
					}
					catch (Exception)
					{
					}

					int dotPos = xpsDocFile.LastIndexOf('.');
					int slashPos = xpsDocFile.LastIndexOf(Utils.SEPA);
					baseTime = String.Format("{0}", DateTime.Now.Ticks);
					// baseName is the text between the last separator and the last dot, for
					// example "deck.pptx" from a file named "deck.pptx.xps".
					baseName = xpsDocFile.Substring(slashPos + 1, dotPos - slashPos - 1);

					if (IsPdfPart)
					{
						// For a range the end page is clamped to the document's page count, and
						// the user is warned and may cancel. Example: a range of 3 to 20 on a
						// 12-page XPS imports pages 3 to 12.
						xpsPageCount = PartTo;

						int pageEnd = docSeq.DocumentPaginator.PageCount;
						if (pageEnd < xpsPageCount)
						{
							xpsPageCount = pageEnd;

							if (myAniGif != null) { myAniGif = PowerInkWindow.gifPlay_Program_Kill(myAniGif); }

							String tmp = (string)LocalizationManager.LocalizationProvider.GetValue("Info.HiddenPagesWarning");
							if (Utils.MessageBoxShowOC(tmp) == MessageBoxResult.Cancel)
							{
								cancel = true;
							}
						}
						// The start index is one below the zero-based index of the first page:
						// PartFrom 3 gives 1, and the whole-document case (PartFrom 1) gives the
						// same -1 used below.
						xpsPageIndex = PartFrom - 2;
					}
					else
					{
						PartFrom = 1;
						if (bXpsRead)
						{
							xpsPageCount = docSeq.DocumentPaginator.PageCount;
						}
						else
						{
							// If the page sequence could not be read, the import counts a single
							// page.
							xpsPageCount = 1;
						}
						xpsPageIndex = -1;
					}

					if (!cancel)
					{
						DispatcherTimer xpsTimer = new DispatcherTimer();
						xpsTimer.Interval = TimeSpan.FromMilliseconds(100);
						PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
						// Clearing this flag makes any later import wait in
						// xpsTimerIsNullWaitWhile until it is set again.
						xpsTimer_is_null = false;
						xpsTimer.Tick += new EventHandler(xpsTimer_Tick);
						xpsTimer.Start();
					}
				}
			}
			catch (Exception e)
			{
				if (myAniGif != null) { myAniGif = PowerInkWindow.gifPlay_Program_Kill(myAniGif); }

				// xps 파일 생성 실패/////
				Boolean fileexists = true;
				if (xpsDocFile != "")
				{
					FileInfo fi = new FileInfo(xpsDocFile);
					if (!fi.Exists)
					{
						fileexists = false;
					}
				}
				else
				{
					fileexists = false;
				}

				// An error is reported only when the converted file exists and the message does
				// not contain the document path prefix.
				if (fileexists == true)
				{
					int slashPos = docPath.LastIndexOf('.');
					string fileDocPath = slashPos < 0 ? docPath : docPath.Substring(0, slashPos);
					if (e.Message.IndexOf(fileDocPath) == -1)
					{
						office2XpsErrorProcess(e.Message);
					}
				}
			}
			finally
			{
				if (myAniGif != null) { myAniGif = PowerInkWindow.gifPlay_Program_Kill(myAniGif); }
			}
		}

		/// <summary>
		/// Reads the range from the dialog; combo text may carry a label after the first space, so
		/// only the leading number is parsed, and a reversed range is swapped, so 7 to 2 becomes 2
		/// to 7. Convert.ToInt32 throws on text that is not a number.
		/// </summary>
		private void PrintPageSetting(windowOpenDocSel myWindowOpenDocSel)
		{
			IsPdfPart = false;
			if (myWindowOpenDocSel != null)
			{
				if (myWindowOpenDocSel.rdoPart.IsChecked == true)
				{
					IsPdfPart = true;
					if (myWindowOpenDocSel.cboFromPage.Text.IndexOf(" ") > -1)
					{
						PartFrom = Convert.ToInt32(myWindowOpenDocSel.cboFromPage.Text.Split(' ')[0]);
						PartTo = Convert.ToInt32(myWindowOpenDocSel.cboToPage.Text.Split(' ')[0]);
					}
					else
					{
						PartFrom = Convert.ToInt32(myWindowOpenDocSel.cboFromPage.Text);
						PartTo = Convert.ToInt32(myWindowOpenDocSel.cboToPage.Text);
					}

					if (PartTo < PartFrom)
					{
						int tmp = PartFrom;
						PartFrom = PartTo;
						PartTo = tmp;
					}

				}
			}
		}

		/// <summary>
		/// Messages containing that error code show the install-needed message; any other error
		/// asks the user and, on Yes, opens a download page chosen by the current culture, falling
		/// back to the English page for other cultures.
		/// </summary>
		internal static void office2XpsErrorProcess(String str)
		{
			String tmp = (string)LocalizationManager.LocalizationProvider.GetValue("PageNaviWindow.office2007failed");
			if (str.IndexOf("80040154") > -1)
			{
				String tmp1 = (string)LocalizationManager.LocalizationProvider.GetValue("Msg.OfficeInstallNeeded") + "\n" + str;
				Utils.MessageBoxShow(tmp1);
			}
			else
			{
				if (Utils.MessageBoxShowYN((str + "\n\n" + tmp)) == MessageBoxResult.Yes)
				{
					switch (LocalizationManager.CurrentCulture.ToString())
					{
						case "ko-KR":
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/ko-kr/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
						case "zh-CN":
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/zh-cn/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
						case "ja-JP":
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/ja-jp/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
						case "ru-RU":
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/ru-RU/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
						case "es-ES":
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/es-ES/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
						case "fr-FR":
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/fr-FR/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
						case "ar-SA":
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/ar-SA/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
						case "th-TH":
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/th-TH/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
						default:
							CNativeWIN32.ShellExecute(0, "open", "http://www.microsoft.com/en-us/download/details.aspx?id=7", null, null, (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL);
							break;
					}
				}

			}
		}

		/// <summary>
		/// Blocks until no import timer is running, checking once a second and pumping messages in
		/// between so timer ticks on this thread can still run; it never returns false.
		/// </summary>
		private bool xpsTimerIsNullWaitWhile()
		{
			while (true)
			{
				if (xpsTimer_is_null)
				{
					break;
				}
				Thread.Sleep(1000);
				System.Windows.Forms.Application.DoEvents();
			}
			return true;
		}

		#endregion

	}
}
