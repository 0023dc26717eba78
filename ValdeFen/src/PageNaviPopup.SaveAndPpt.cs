using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Controls.Primitives;
using System.Threading;
using System.Windows.Markup;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Management;
using System.Windows.Threading;    // timer

using System.Runtime.InteropServices.ComTypes;
using LocAideForWPF;

using Fluent;

#pragma warning disable CS1591, CS1572
namespace ValdeFen
{
	/// <summary>
	/// PageNaviPopup.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class PageNaviPopup : System.Windows.Controls.UserControl, INotifyPropertyChanged, IPageNaviPopup
	{
		public static string MakePageIcon_static(PowerInkCanvas FilePath, double w, double h, string oldIconPath)
		{
			// Unlike the instance overload, this one does not consult IsModified, so only a change
			// in stroke or child count triggers a new icon.
			if( !string.IsNullOrEmpty(oldIconPath) && Instance.getDictIconFileThumbList().ContainsKey(oldIconPath) ) {
				if (Instance.getDictIconFileThumbList()[oldIconPath] == FilePath.Strokes.Count + "_" + FilePath.Children.Count) {
                    return oldIconPath;
				}
				else {
					Instance.getDictIconFileThumbList()[oldIconPath] = FilePath.Strokes.Count + "_" + FilePath.Children.Count;
				}
			}

			if (oldIconPath != null && oldIconPath.IndexOf("thumb") > -1) {
				try {
					Instance.getDictIconFileThumbList().Remove(oldIconPath);
					File.Delete(oldIconPath);
				}
				catch (IOException) {}
			}
            
			string newPath = Instance.MakePageIcon(FilePath, w, h);
			Instance.getDictIconFileThumbList().Add(newPath, FilePath.Strokes.Count + "_" + FilePath.Children.Count);

			return newPath;
		}

	    public Dictionary<string, string> getDictIconFileThumbList() {
	        return this.dictIconFileThumbList;
	    }

		public string MakePageIcon(PowerInkCanvas FilePath, double w, double h, string oldIconPath)
		{
			// The cache maps an icon path to a "strokes_children" count signature, e.g. 12 strokes
			// and 3 children give "12_3". The old icon is reused only when that signature matches
			// and the canvas is not flagged as modified.
			if(!string.IsNullOrEmpty(oldIconPath) && dictIconFileThumbList.ContainsKey(oldIconPath)) {
				if (dictIconFileThumbList[oldIconPath] == FilePath.Strokes.Count + "_" + FilePath.Children.Count 
					&& FilePath.IsModified == false) {
                    return oldIconPath;
				}
				else {
					dictIconFileThumbList[oldIconPath] = FilePath.Strokes.Count + "_" + FilePath.Children.Count;
					// The flag is cleared here because the icon is about to be rebuilt from the
					// current content.
					FilePath.IsModified = false;
				}
			}

			// Generated thumbnails are the only files whose names contain "thumb", so shared icons
			// such as width.png, height.png or image source files are never deleted here. The
			// cache entry is removed before the delete, so it is gone even when the file is locked
			// and IOException is ignored.
			if(oldIconPath != null && oldIconPath.IndexOf("thumb") > -1) {
				try {
					dictIconFileThumbList.Remove(oldIconPath);
					File.Delete(oldIconPath);
				}
				catch (IOException) {}
			}
            
			string newPath = MakePageIcon(FilePath, w, h);
			dictIconFileThumbList.Add(newPath, FilePath.Strokes.Count + "_" + FilePath.Children.Count);

			return newPath;
		}

		public string MakePageIcon(PowerInkCanvas dc, double w, double h)
		{
			string dataFolder = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder;
			if (!Directory.Exists(dataFolder))
				Directory.CreateDirectory(dataFolder);

			// The "thumb" in this name is what lets the overloads above tell generated icons apart
			// from shared files when deciding what to delete.
			String iconPath = dataFolder + Utils.SEPA + "thumb" + nowDateTime + CNativeWIN32.TickMillis() + ".jpg";
			
			double width = dc.Width;
			double height = dc.Height;

			double ratio_w = w / width;
			double ratio_h = h / height;
			// The smaller ratio keeps the aspect ratio inside w x h. For example, a 1920x1080
			// canvas into 400x300 gives ratios 0.208 and 0.278, so 0.208 is used and the bitmap is
			// 400x225.
			double ratio = ratio_w > ratio_h ? ratio_h : ratio_w;

			int bitmap_width = (int)Math.Ceiling((double)width * ratio);
			int bitmap_height = (int)Math.Ceiling((double)height * ratio);

			RenderTargetBitmap rtb = new RenderTargetBitmap(bitmap_width, bitmap_height, 0, 0, PixelFormats.Pbgra32);

			DrawingVisual dv = new DrawingVisual();
			using (DrawingContext dc_ = dv.RenderOpen()) {
				// Measure and Arrange give the canvas a layout size even when it is not in the
				// visual tree; without a layout the VisualBrush has nothing to draw.
				dc.Measure(new System.Windows.Size(dc.Width, dc.Height));
				dc.Arrange(new Rect(new System.Windows.Size(dc.Width, dc.Height)));

				VisualBrush vb = new VisualBrush(dc);                           
				vb.Stretch = Stretch.Uniform;

				dc_.DrawRectangle(vb, null, new Rect(new System.Windows.Point(0, 0), new System.Windows.Size(width, height)));
			}

			// The rectangle is drawn at full canvas size, and this transform shrinks it to the
			// bitmap size computed above.
			dv.Transform = new ScaleTransform(ratio, ratio);

			rtb.Render(dv);

			JpegBitmapEncoder enc = new JpegBitmapEncoder();
			enc.Frames.Add(BitmapFrame.Create(rtb));
			Stream fs = File.Create(iconPath);

			enc.Save(fs);

			fs.Close();
			fs.Dispose();

			rtb.Clear();
			rtb = null;

			dv.Children.Clear();
			dv = null;
			enc = null;
			fs = null;
			GC.Collect();

			return (iconPath);
		}

		public PageHolder InsertNewCanvas(PageHolder sli, PowerInkCanvas dc)
		{
			if (m_selectedPageHolder != null)
				m_selectedPageHolder.IsSelected = false;

			// The new page goes right after the selected one. With no selection IndexOf returns
			// -1, so it is inserted at the front.
			int idx = ((WrapPanel)scrollview.Content).Children.IndexOf(m_selectedPageHolder) + 1;

			sli.CreateTime = DateTime.Now;
			sli.Margin = new Thickness(1);
			sli.XamlCanvas = XamlWriter.Save(dc);

			((WrapPanel)scrollview.Content).Children.Insert(idx, sli);

			// PageNumber is one-based, while idx is the zero-based panel index.
			sli.PageNumber = idx + 1;
			if (sli.ApplyTemplate()) {
				if (dc.Background is ImageBrush) {
					// The file URI prefix is stripped so the image source is passed as a plain
					// file path.
					sli.IconPath = MakePageIcon(((ImageBrush)dc.Background).ImageSource.ToString().Replace("file:///", ""), 400, 300, sli.IconPath);
				}
				else if (dc.Children.Count > 0) {
					if (dc.Children[0] is System.Windows.Controls.Image) {
						System.Windows.Controls.Image img = dc.Children[0] as System.Windows.Controls.Image;
						sli.IconPath = MakePageIcon(img.Source.ToString().Replace("file:///", ""), 400, 300, sli.IconPath);
					}
					else {
						sli.IconPath = MakePageIcon(dc, 400, 300, sli.IconPath);
					}
				}
				else {
					sli.IconPath = MakePageIcon(dc, 400, 300, sli.IconPath);
				}
			}
			sli.MouseLeftButtonDown += sli_MouseLeftButtonDown;
			sli.MouseLeftButtonUp += sli_MouseLeftButtonUp;

			m_selectedPageHolder = sli;
			m_selectedPageHolder.IsSelected = true;

			NotifyPropertyChanged("PageCount");

			return sli;
		}

		public PageHolder AddNewCanvas(PowerInkCanvas dc)
		{
			PageHolder sli = new PageHolder();

			sli.CreateTime = DateTime.Now;
			sli.Margin = new Thickness(1);
			sli.XamlCanvas = XamlWriter.Save(dc);

			((WrapPanel)scrollview.Content).Children.Add(sli);

			if (sli.ApplyTemplate()) {
				sli.IconPath = MakePageIcon(dc, 400, 300, sli.IconPath);
			}

			sli.OnApplyTemplate();
			sli.MouseLeftButtonDown += sli_MouseLeftButtonDown;
			sli.MouseLeftButtonUp += sli_MouseLeftButtonUp;

			NotifyPropertyChanged("PageCount");

			return sli;
		}

		public void ScrollToItem(System.Windows.FrameworkElement element) {
			if (Visibility == Visibility.Visible) {
				element.BringIntoView();
			}
		}

		private double GetVerticalOffset(System.Windows.FrameworkElement child, System.Windows.Controls.ScrollViewer scrollViewer)
		{
			Debug.Assert(child != null);
			Debug.Assert(scrollViewer != null);

			GeneralTransform childTransform = child.TransformToVisual(scrollViewer);
			System.Windows.Point childTopLeft = childTransform.Transform(new System.Windows.Point(child.Margin.Left, child.Margin.Top));

			Rect childBounds = new Rect(
				childTopLeft.X,
				childTopLeft.Y,
				child.Width,
				child.Height);

			double verticalOffset = scrollViewer.VerticalOffset
									+ (childBounds.Bottom - scrollViewer.ViewportHeight);

			if (verticalOffset < 0)
				verticalOffset = 0;

			return verticalOffset;
		}

		public static void SaveCanvas_Static(PageHolder curSli, PowerInkCanvas dc)
		{
			if (curSli == null)
				return;

			if (curSli.IsUnit == true) {
				curSli.IconPath = MakePageIcon_static(dc, 400, 300, curSli.IconPath);
			}
			else {
				string dataPath = RegiHelperSrc.Instance.AppRootPath;

				if (curSli.IsBottom == true)
					curSli.IconPath = dataPath + Utils.SEPA + "height.png";
				else
					curSli.IconPath = dataPath + Utils.SEPA + "width.png";
			}
			curSli.XamlCanvas = XamlWriter.Save(dc);
		}

		public void SaveCanvas(PageHolder curSli, PowerInkCanvas dc)
		{
			if (curSli == null)
				return;

			// Pumping messages lets the invalidated canvas render before it is captured for the
			// thumbnail.
			if (dc.IsModified) {
				dc.InvalidateVisual();
				System.Windows.Forms.Application.DoEvents();
			}

			// Effects are removed from the background images before the thumbnail and the XAML are
			// taken. They are reapplied only after the save below, so the stored XAML carries no
			// effects.
			System.Windows.Controls.Image[] ImageList = dc.getBackgroundImages(0);        
			if(ImageList != null) {
				for(int ii=0 ; ii < ImageList.Count() ; ii++) {
					System.Windows.Controls.Image imgg = ImageList[ii];
					imgg.Effect =  null;
				}
			}
            
			// A width-to-height ratio of 2.5 or more, e.g. 3000x1000 = 3.0, is a wide strip and
			// gets width.png. A ratio of 0.4 or less is a tall strip and gets height.png. Only
			// pages between the two get a rendered thumbnail.
			double ratio = dc.Width/dc.Height;
			if(2.5 <= ratio) {
				curSli.IsUnit = false;
				curSli.IsBottom = false;
			}
			else if(ratio <= 0.4) {
				curSli.IsUnit = false;
				curSli.IsBottom = true;
			}
			else
				curSli.IsUnit = true;
               
			if (curSli.IsUnit == true) {
				curSli.IconPath = MakePageIcon(dc, 400, 300, curSli.IconPath);
			}
			else {
				string dataPath = RegiHelperSrc.Instance.AppRootPath;

				if(curSli.IsBottom == true)
					curSli.IconPath = dataPath + Utils.SEPA + "height.png";
				else
					curSli.IconPath = dataPath + Utils.SEPA + "width.png";
			}

			curSli.XamlCanvas = XamlWriter.Save(dc);
            
			// This must stay after XamlWriter.Save, or the restored effects would be written into
			// the page XAML.
			PowerInkWindow.Instance.ApplyEffectAll();
		}

		public string getDeletedNeededFileName(){ return deletedNeededFileName; }
		public void setDeletedNeededFileName(string s){ deletedNeededFileName = s; }

		private static void idleDelete(object state) 
		{
			try
			{
				// The timer passes itself as state and is disposed first, so the deletion runs
				// once.
				System.Threading.Timer t = (System.Threading.Timer)state;
				t.Dispose();

				try {
					lock (Instance) {
						if(!string.IsNullOrEmpty(Instance.getDeletedNeededFileName())) {
							Instance.getDictIconFileThumbList().Remove(Instance.getDeletedNeededFileName());
							File.Delete(Instance.getDeletedNeededFileName());
							// Clearing the name makes any later run of this callback do nothing.
							Instance.setDeletedNeededFileName("");
						}
					}
				}
				catch(SynchronizationLockException) {
				}
			}
			catch(Exception) {}
		}

		public void SaveToNewFile()
		{
			var mw = (PowerInkWindow)System.Windows.Application.Current.MainWindow;
			if(mw == null) return;

			string tmpPath = RegiHelperSrc.Instance.BoardDataDirectory;
			tmpPath = System.IO.Path.Combine(tmpPath, "tmp.bdf");

			if(0 < PageCount) {
				// tmp.bdf is the working file. If the pages already belong to another file, the
				// user must confirm before saving under a new name.
				if(PageDocuFile != null && PageDocuFile != tmpPath) {
					string s = $"{Localization.LocalizationManager.LocalizationProvider.GetValue("Save.BdfAlreadySave")}\n[file: {PageDocuFile}]";
					if(Utils.MessageBoxShowOCQ(s) == MessageBoxResult.Cancel) return;
				}
				else {
					if(!PowerInkWindow.Instance.bDoNotNotiBDFfirst) {
						string s = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Save.BdfNotification");
						Utils.MessageBoxShowI(s);
					}
				}
			}
            
			var dlg = new Microsoft.Win32.SaveFileDialog() {
				DefaultExt = "*.bdf", InitialDirectory = PowerInkConfig.DataRootPath, 
				Filter = "Board Data File (*.bdf)|*.bdf"
			};

			if(mCurFileDoc != null) 
				dlg.FileName = mCurFileDoc.Replace("tmp.bdf", "tmp" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bdf");
			else
				dlg.FileName = "tmp" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bdf";
			dlg.AddExtension = true;
			this.Visibility = Visibility.Hidden;

			try {
				if((dlg.ShowDialog(PowerInkWindow.Instance) != true)) {
					return;
				}
			}
	        catch(Exception ex) {
				Utils.MessageBoxShow($"File Open Error : {ex.Message}");
				return;
			}

			// tmp.bdf and @ClipArt.bdf are reserved names, so the dialog is shown again until
			// another name is chosen or it is cancelled.
			while(dlg.FileName.IndexOf(@"\tmp.bdf") > -1) {
				string s = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Save.BDFfileNameWrong");
				Utils.MessageBoxShow(s);

				if((dlg.ShowDialog(PowerInkWindow.Instance) != true)) {
					return;
				}
			}

			while(dlg.FileName.IndexOf(@"\tmp.bdf") > -1 || dlg.FileName.IndexOf(@"\@ClipArt.bdf") > -1) {
				string s = (string)Localization.LocalizationManager.LocalizationProvider.GetValue(dlg.FileName.IndexOf(@"\tmp.bdf") > -1 ? "Save.BDFfileNameWrong" : "Save.BDFfileNameError");
				Utils.MessageBoxShow(s);

				if((dlg.ShowDialog(PowerInkWindow.Instance) != true)) {
					return;
				}
			}

			PageDocuFile = dlg.FileName;
			this.Visibility = Visibility.Visible;

			mw.flushStrokesAll(null, null);
			SaveCanvas(mw.CurSli, mw.canvas);

			StreamWriter sw = new StreamWriter(PageDocuFile);
			try {
				try {
					// Each page is parsed, prepared and written back before the whole WrapPanel of
					// PageHolders is serialized as the file content.
					foreach (PageHolder sli in ((WrapPanel)scrollview.Content).Children) {
						var tmp = XamlReader.Parse(sli.XamlCanvas) as PowerInkCanvas;
						mw.PrepareCanvasToStart(tmp);
						sli.XamlCanvas = XamlWriter.Save(tmp);
						sli.IconPath = mw.repairBdfIcon(sli.IconPath);
					}
				}
				catch(XamlParseException) {
				}

				XamlWriter.Save(scrollview.Content, sw);
			}
			finally {
				sw.Close();
			}

			// The live canvas is prepared again after the loop has prepared the parsed page
			// copies.
			mw.Dispatcher.Invoke(new Action(() => {
				mw.PrepareCanvasToStart(mw.canvas);
			}));

			pageChangedHandlers(m_selectedPageHolder);
		}

		public void SaveToFile()
		{
			var mw = (PowerInkWindow)System.Windows.Application.Current.MainWindow;
			if (mw == null)
				return;

		    // Only a modified current page is written back into its PageHolder before the save.
		    if(mw.CurSli != null && mw.canvas.IsModified) {
				mw.flushStrokesAll(null, null);
				SaveCanvas(mw.CurSli, mw.canvas);
			}
			miSave_Click(null, null);
		}
        
		public delegate void PageChangedHandler(PageHolder sli);
		public event PageChangedHandler PageChanged {
			add { pageChangedHandlers += value; }
			remove { pageChangedHandlers -= value; }
		}

		public delegate void PageImportHandler(bool bFirstPage);
		public event PageImportHandler PageImporting {
			add { pageImportingHandlers += value; }
			remove { pageImportingHandlers -= value; }
		}

		private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Visibility = Visibility.Hidden;
		}

		private void btnSavePage_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			SaveCurPage();
		}

		public void btnDeletePage_Click(object sender, RoutedEventArgs e)     // call this function by menu + button
		{
			btnDeletePage.Opacity = 0;
			btnDeletePage.Opacity = 1;
			var mw = (PowerInkWindow)System.Windows.Application.Current.MainWindow;

			if(m_selectedPageHolder == null)
				return;

			string s = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.DeleteOnePageQuestion");

			// A null sender marks a call from code: it skips the confirmation box and the grayed
			// overlay.
			if(0 < PageCount || sender == null) {
				if( sender != null ) PowerInkWindow.Instance.grayedGrid.Visibility = Visibility.Visible;
				if(sender == null || Utils.MessageBoxShowYN(s) == MessageBoxResult.Yes) {
					if( (bool)btnUseVisualBrush.IsChecked ) 
						m_selectedPageHolder.SetBrush(null);

					WrapPanel pages = (WrapPanel)scrollview.Content;

					int idx = pages.Children.IndexOf(m_selectedPageHolder);
					m_selectedPageHolder.IsSelected = false;
					// Only the cache entry is dropped; the thumbnail file itself is left on disk.
					dictIconFileThumbList.Remove(m_selectedPageHolder.IconPath);

					if (m_selectedPageHolder.tail_ptscreen != "" && removedTailPtscreenHandlers != null) {
						removedTailPtscreenHandlers(m_selectedPageHolder.tail_ptscreen);
					}

					pages.Children.Remove(m_selectedPageHolder);
					
					// After a removal the page at the same index is selected, or the new last page
					// if the last one was removed. For example, deleting index 4 of 5 pages
					// selects index 3. When no pages remain, PageChanged is raised with null.
					if(idx >= pages.Children.Count)
						idx = pages.Children.Count - 1;
					if(idx >= 0) {
						m_selectedPageHolder = (PageHolder)pages.Children[idx];
						m_selectedPageHolder.IsSelected = true;

						pageChangedHandlers(m_selectedPageHolder);
					} else {
						pageChangedHandlers(null);
					}

					NotifyPropertyChanged("PageCount");

					mw.PolygonBrushInit();
				}
				PowerInkWindow.Instance.grayedGrid.Visibility = Visibility.Hidden;
			}
		}
        
		public void ImportPptToXps(string docPath)
		{
			if(PenTouchCommon.Cmd.useFirstDoc == false) {
				var myWindowOpenDocSel = new windowOpenDocSel(this);
				windowOpenDocSel.CurrentInstance = myWindowOpenDocSel;

				{
					bool res = myWindowOpenDocSel.ShowDialog() ?? false;
					if(res == false) {
						myWindowOpenDocSel = null;
						System.Action _a = new Action(() =>
						{
							PowerInkWindow.Instance.canvas.InvalidateVisual();
						});

						PowerInkWindow.Instance.Dispatcher.Invoke(_a, null);
						return;
					}

					RegiHelperSrc.Instance.isScaleFixMode =  false;

					// A partial range that covers every page from first to last is treated the
					// same as selecting all pages.
					if (myWindowOpenDocSel.rdoPart.IsChecked == true && 
						myWindowOpenDocSel.cboFromPage.SelectedIndex == 0 && 
						myWindowOpenDocSel.cboToPage.SelectedIndex == myWindowOpenDocSel.cboToPage.Items.Count - 1) {
						myWindowOpenDocSel.rdoAll.IsChecked = true;
					}

					PrintPageSetting(myWindowOpenDocSel);
					myWindowOpenDocSel = null;
				}
			}
			else {
				IsCombineDocument = false;
			}

			Process p = null;
			string convertedDocPath = "";

			try {
				convertedDocPath = PptToXps(docPath);       /*     <-    long time!!   */
				// An empty result means there is nothing to import.
				if(convertedDocPath == "") return;

				string[] extStr = convertedDocPath.Split('.');

				if(extStr[extStr.Length-1] == "pdf")
				{
					FileInfo file = new FileInfo(convertedDocPath);
					if (file.Exists) {
						// A PDF in the tmp folder whose name ends in .ppt.pdf or .pptx.pdf came
						// from a presentation, so the PDF popup is skipped.
						if( convertedDocPath.IndexOf("\\tmp\\") > -1 ) {
								if(convertedDocPath.ToLower().IndexOf(".ppt.pdf") > -1 || convertedDocPath.ToLower().IndexOf(".pptx.pdf") > -1 ) {
								bSkipPopupForPDF = true;
							}
						}
				
						ImportDocFile(convertedDocPath);
					}
				}
				else if(xpsTimerIsNullWaitWhile())	// 옵션에서 파워포인트 xps변환 중 stop 에러 방지.
				{
					bool isStop = false;
					p = PowerInkWindow.playAniGif(p);
					xpsFilePath = convertedDocPath;
					xpsDoc = new XpsDocument(xpsFilePath, FileAccess.Read);

					bool is_docseq_available = false;
					try {
						docSeq = xpsDoc.GetFixedDocumentSequence();
						is_docseq_available = true;
					}
					catch(System.Exception e) {
						Debug.Print(e.ToString());
					}
				    
					int index_of_dot = convertedDocPath.LastIndexOf('.');
					int sepa = convertedDocPath.LastIndexOf(Utils.SEPA);
					baseTime = string.Format("{0}", DateTime.Now.Ticks);
					// baseName is the file name without its extension, e.g. "C:\a\deck.xps" gives
					// "deck".
					baseName = convertedDocPath.Substring(sepa + 1, index_of_dot - sepa - 1);

					if(IsPdfPart) {
						xpsPageCount = PartTo;

						int pgCount;
						pgCount = docSeq.DocumentPaginator.PageCount;

						// The requested end page is clipped to the real page count, and Cancel on
						// the warning stops the import.
						if(pgCount < xpsPageCount) {
							xpsPageCount = pgCount;
							if(p != null) {
								p = PowerInkWindow.gifPlay_Program_Kill(p);
							}
							string s1 = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Info.HiddenPagesWarning");
							if(Utils.MessageBoxShowOC(s1) == MessageBoxResult.Cancel)
								isStop = true;
						}

						// This uses the same convention as -1 below: the value is one less than
						// the zero-based index of the first page. PartFrom 3 gives page index 2,
						// so the start value is 1.
						xpsPageIndex = PartFrom - 2;
					}
					else {
						PartFrom = 1;
						// If the page sequence could not be read, the document is treated as a
						// single page.
						if(is_docseq_available)
							xpsPageCount = docSeq.DocumentPaginator.PageCount;
						else
							xpsPageCount = 1;

						xpsPageIndex = -1;
					}

					if(!isStop) {
						var timer = new DispatcherTimer();

						timer.Interval = TimeSpan.FromMilliseconds(100);
						PowerInkWindow.Instance.PivotSli = PowerInkWindow.Instance.CurSli;
						xpsTimer_is_null = false;
						timer.Tick += new EventHandler(xpsTimer_Tick);
						timer.Start();
					}
				}
			}
			catch(Exception e)    // ppt to xps error
			{
				if (p != null) {
					p = PowerInkWindow.gifPlay_Program_Kill(p);
				}

				bool convertedDocPath_sta = true;
				if(convertedDocPath != "") {
					FileInfo convertedDocPath_chk = new FileInfo(convertedDocPath);
					if(!convertedDocPath_chk.Exists) {
						convertedDocPath_sta = false;
					}
				}
				else
					convertedDocPath_sta = false;

				// The error is shown only when the converted file exists.
				if(convertedDocPath_sta) {
					// alert 오탐 방지
					int i2 =  docPath.LastIndexOf('.');
					string docPath2 = docPath.Substring(0, i2-1);
					if(e.Message.IndexOf(docPath2) == -1)
						office2XpsErrorProcess(e.Message);
				}
			}
			finally {
				if (p != null) {
					p = PowerInkWindow.gifPlay_Program_Kill(p);
				}
			}
		}

	    private void PrintPageSetting(windowOpenDocSel myWindowOpenDocSel) {
		    IsPdfPart = false;

		    if(myWindowOpenDocSel != null) {
			    if(myWindowOpenDocSel.rdoPart.IsChecked == true) {
				    IsPdfPart = true;

				    // The combo text may carry a label after a space, e.g. "3 ...", so only the
				    // leading number is parsed.
				    if(-1 < myWindowOpenDocSel.cboFromPage.Text.IndexOf(" ")) {
					    PartFrom = Convert.ToInt32(myWindowOpenDocSel.cboFromPage.Text.Split(' ')[0]);
					    PartTo = Convert.ToInt32(myWindowOpenDocSel.cboToPage.Text.Split(' ')[0]);
				    }
				    else {
					    PartFrom = Convert.ToInt32(myWindowOpenDocSel.cboFromPage.Text);
					    PartTo = Convert.ToInt32(myWindowOpenDocSel.cboToPage.Text);
				    }

				    // The bounds are swapped so that PartFrom is never greater than PartTo.
				    if (PartTo < PartFrom) {
					    int tmp = PartFrom;
					    PartFrom = PartTo;
					    PartTo = tmp;
				    }
			    }
		    }
	    }

	    private bool xpsTimerIsNullWaitWhile() {
		    // The loop polls once a second and keeps the UI pumping with DoEvents. It has no
		    // timeout and returns only true.
		    while (true)
		    {
			    if (xpsTimer_is_null == true)   // 옵션에서 파워포인트 xps변환 중 stop 에러 방지
			    {
				    return true;
			    }
			    System.Threading.Thread.Sleep(1000);
			    System.Windows.Forms.Application.DoEvents();
		    }
	    }			    

	    internal static void office2XpsErrorProcess(string str)
		{
			string s = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("PageNaviWindow.office2007failed");

			// 오피스 2007이 설치가 되어 있지 않습니다...
			if(-1 < str.IndexOf("80040154")) {
				string tmp = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("Msg.OfficeInstallNeeded") + "\n" + str;
				Utils.MessageBoxShow(tmp);
			}
			else {
				if(Utils.MessageBoxShowYN($"{str}\n\n{s}") == MessageBoxResult.Yes) {
					switch (Localization.LocalizationManager.CurrentCulture.ToString())
					{
						case "ko-KR":
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/ko-kr/download/details.aspx?id=7", null, null, 1);
							break;
						case "zh-CN":
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/zh-cn/download/details.aspx?id=7", null, null, 1);
							break;
						case "ja-JP":
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/ja-jp/download/details.aspx?id=7", null, null, 1);
							break;
						case "ru-RU":
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/ru-RU/download/details.aspx?id=7", null, null, 1);
							break;
						case "es-ES":
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/es-ES/download/details.aspx?id=7", null, null, 1);
							break;
						case "fr-FR":
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/fr-FR/download/details.aspx?id=7", null, null, 1);
							break;
						case "ar-SA":
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/ar-SA/download/details.aspx?id=7", null, null, 1);
							break;
						case "th-TH":
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/th-TH/download/details.aspx?id=7", null, null, 1);
							break;
						// Cultures without their own case fall back to the en-us page.
						default:
							CNativeWIN32.ShellExecute(0, "open", @"http://www.microsoft.com/en-us/download/details.aspx?id=7", null, null, 1);
							break;
					}
				}
			}
		}
	}
}
