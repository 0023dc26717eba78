namespace ValdeFen
{
    using PenTouchCommon;
    using PowerInkLib;
    using ValdeFen.Effect;
    using Localization;
    using Microsoft.Win32;
    using PdfSharp.Drawing;
    using PdfSharp.Pdf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.IO.Packaging;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System.Windows.Xps.Packaging;
    using System.Windows.Xps;

    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup
    {
        /// <summary>
        /// Writes one TIFF for each page that has saved XAML into a subfolder of the chosen folder,
        /// then opens that subfolder.
        /// </summary>
        public void ExportToTiff()
        {
            WrapPanel content = this.scrollview.Content as WrapPanel;
            if (content.Children.Count == 0)
            {
                return;
            }
            // Runs before the folder dialog, so it also runs when the dialog is cancelled.
            this.miSave_Click(null, null);
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            string str = PowerInkConfig.DataRootPath + Utils.SEPA + "output";
            if (!Directory.Exists(str))
            {
                Directory.CreateDirectory(str);
            }
            dialog.SelectedPath = str;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = dialog.SelectedPath;
                string outDir = string.Format( "{0}" + Utils.SEPA + "{1}", path, this.PageDocuFileSubFolder);
                if (!Directory.Exists(outDir))
                {
                    Directory.CreateDirectory(outDir);
                }
                Process aniGif = null;
                aniGif = PowerInkWindow.playAniGif(aniGif);
                try
                {
                foreach (PageHolder holder in content.Children)
                {
                    int iTempPageIndex = content.Children.IndexOf(holder);
                    // Only the selected page without saved XAML takes the live canvas. Other pages
                    // without XAML are skipped.
                    if ((holder.XamlCanvas == null) && holder.IsSelected)
                    {
                        holder.XamlCanvas = System.Windows.Markup.XamlWriter.Save(PowerInkWindow.Instance.canvas);
                    }
                    if (holder.XamlCanvas != null)
                    {
                        PowerInkCanvas content1 = null;
                        try
                        {
                            content1 = System.Windows.Markup.XamlReader.Parse(holder.XamlCanvas) as PowerInkCanvas;
                            content1.ReInitCustomStrokes(false);
                        }
                        catch (Exception)
                        {
                            Utils.MessageBoxShow(string.Format("fail to export page {0}", iTempPageIndex));
                            continue;
                        }
                        content1.Visibility = Visibility.Visible;
                        Size constraint = new Size(content1.Width, content1.Height);
                        content1.Measure(constraint);
                        content1.Arrange(new Rect(constraint));
                        double offFactor = 1;
                        // The bitmap uses the screen size, not the canvas size. The checked casts
                        // throw OverflowException for sizes that do not fit an int.
                        double width = PowerInkWindow.SWidth() * offFactor;
                        double height = PowerInkWindow.SHeight() * offFactor;
                        RenderTargetBitmap bmp = new RenderTargetBitmap(checked((int)width), checked((int)height), 0.0, 0.0, PixelFormats.Pbgra32);
                        bmp.Render(content1);
                        // The names are zero-based page indexes with no padding, so 0.tif, 1.tif
                        // and so on. File.Create overwrites any file with the same name.
                        string filename = string.Format( "{0}" + Utils.SEPA + "{1}.tif", outDir, iTempPageIndex);
                        TiffBitmapEncoder encoder = new TiffBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(bmp));
                        Stream stream = System.IO.File.Create(filename);
                        try
                        {
                            encoder.Save(stream);
                        }
                        finally
                        {
                            stream.Close();
                            stream.Dispose();
                        }
                    }
                }
                }
                finally
                {
                    if (aniGif != null)
                    {
                        aniGif = PowerInkWindow.gifPlay_Program_Kill(aniGif);
                    }
                }
                try
                {
                    // The path is quoted so folders with spaces open correctly.
                    Process.Start("explorer.exe", "\"" + outDir + "\"");
                    return;
                }
                catch (Exception exception1)
                {
                    Utils.MessageBoxShowError(exception1);
                    return;
                }
            }
        }

        public void ExportToPdf()
        {
            Process aniGif = null;
            try
            {
                WrapPanel content = this.scrollview.Content as WrapPanel;
                if (content.Children.Count<1)
                {
                    Utils.MessageBoxShow(LocalizationManager.LocalizationProvider.GetValue("saveNoPageExists")+"[SAVE]");
                }
                else
                {
                    PdfDocument document = new PdfDocument();
                    DateTime now = DateTime.Now;
                    string str = string.Format("PDF{0}", now.ToString("yyyyMMddHHmmss"));
                    SaveFileDialog dialog = new SaveFileDialog();
                    dialog.DefaultExt = "*.pdf";
                    dialog.InitialDirectory = PowerInkConfig.DataRootPath;
                    dialog.Filter = "PDF File (*.pdf)|*.pdf";
                    dialog.FileName = str;
                    dialog.AddExtension = true;
                    this.Visibility = Visibility.Hidden;
                    bool? nullable;
                    string sFile = string.Empty;
                    try
                    {
                        // The main window is hidden during the dialog. The finally shows it again,
                        // also after a cancel, because return still runs finally.
                        PowerInkWindow.Instance.Visibility = Visibility.Hidden;
                        nullable = dialog.ShowDialog(PowerInkWindow.Instance);
                        if (nullable != true)
                        {
                            return;
                        }
                    }
                    catch (Exception exception1)
                    {
                        Utils.MessageBoxShow("File Open Error : " + exception1.Message);
                        return;
                    }
                    finally
                    {
                        PowerInkWindow.Instance.Visibility = Visibility.Visible;
                    }
                    sFile = dialog.FileName;
                    // Built from the InitialDirectory set above, not from the folder the user
                    // picked.
                    string outputbasepath = dialog.InitialDirectory + Utils.SEPA + "tmp";
                    this.ExportToJpegAll(outputbasepath);
                    // One zero per digit of the page count. With 12 pages the pattern is "00" and
                    // page 3 is looked up as 03.png.
                    string pad = new string('0', content.Children.Count.ToString().Length);
                    aniGif = PowerInkWindow.playAniGif(aniGif);
                    int num = 0;
                    foreach (PageHolder holder in content.Children)
                    {
                        if ((holder.XamlCanvas == null) && holder.IsSelected)
                        {
                            holder.XamlCanvas = System.Windows.Markup.XamlWriter.Save(PowerInkWindow.Instance.canvas);
                        }
                        if (holder.XamlCanvas != null)
                        {
                            // PDF page numbers start at 1, TIFF names at 0.
                            int iPageDisplayNo = checked(content.Children.IndexOf(holder) + 1);
                            PdfPage page = new PdfPage();
                            document.Pages.Add(page);
                            XGraphics graphics = XGraphics.FromPdfPage(page);
                            string path = string.Format("{0}" + Utils.SEPA + "{1:" + pad + "}.png", outputbasepath, iPageDisplayNo);
                            PowerInkCanvas canvas = XamlReader.Parse(holder.XamlCanvas) as PowerInkCanvas;
                            // The page is 20 units larger than the canvas. The image is drawn from
                            // 10 with size canvas + 10, so a 1920x1080 canvas fills 10..1940 on a
                            // 1940x1100 page.
                            page.Width = canvas.Width + 20.0;
                            page.Height = canvas.Height + 20.0;
                            // A missing PNG here leaves a blank PDF page. The mail version throws
                            // instead.
                            if (System.IO.File.Exists(path))
                            {
                                XImage image = XImage.FromFile(path);
                                try
                                {
                                    graphics.DrawImage(image, 10.0, 10.0, canvas.Width + 10.0, canvas.Height + 10.0);
                                }
                                finally
                                {
                                    if (image != null)
                                    {
                                        image.Dispose();
                                    }
                                }
                            }
                            page.Close();
                            page = null;
                            graphics.Dispose();
                            graphics = null;
                            num = checked(num + 1);
                        }
                    }
                    // num counts the pages added. With none, no file is written.
                    if (num > 0)
                    {
                        document.Save(sFile);
                        document.Close();
                        document = null;
                        GC.Collect();
                        try
                        {
                            Process.Start(sFile);
                        }
                        catch (Exception exception3)
                        {
                            if (aniGif != null)
                            {
                                aniGif = PowerInkWindow.gifPlay_Program_Kill(aniGif);
                            }
                            Utils.MessageBoxShowError(exception3);
                        }
                    }
                    else
                    {
                        if (aniGif != null)
                        {
                            aniGif = PowerInkWindow.gifPlay_Program_Kill(aniGif);
                        }
                        Utils.MessageBoxShow(LocalizationManager.LocalizationProvider.GetValue("saveNoPageExists") + "[SAVE]");
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are only written to the error stream, and the user sees no message.
                Console.Error.WriteLine(exception.Message + "\n" + exception.StackTrace);
            }
            finally
            {
                GC.Collect();
                if (aniGif != null)
                {
                    aniGif = PowerInkWindow.gifPlay_Program_Kill(aniGif);
                }
            }
        }

        /// <summary>
        /// Returns the path of the PDF written under tmp, or "" when there are no pages or anything
        /// fails, including a missing page PNG.
        /// </summary>
        public string ExportToPdfForMail()
        {
            if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.FREE_CAPTURE_MODE)
            {
                PowerInkWindow.Instance.cmdbSnapshotDesktop_Executed("FC", null);
            }
            Process aniGif = null;
            string sFile = "";
            try
            {
                WrapPanel content = this.scrollview.Content as WrapPanel;
                if (content.Children.Count < 1)
                {
                    Utils.MessageBoxShow(LocalizationManager.LocalizationProvider.GetValue("saveNoPageExists") + "[Send Mail Error]");
                    return "";
                }
                else
                {
                    string baseTempPath = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp";
                    PdfDocument document = new PdfDocument();
                    DateTime now = DateTime.Now;
                    // The name is accurate to the second, so two exports within the same second
                    // write to the same file.
                    string str = baseTempPath + Utils.SEPA + string.Format("PDF{0}.pdf", now.ToString("yyyyMMddHHmmss"));
                    this.Visibility = Visibility.Hidden;

                    sFile = str;
                    ExportToJpegAll(baseTempPath);
                    string pad = new string('0', content.Children.Count.ToString().Length);
                    aniGif = PowerInkWindow.playAniGif(aniGif);
                    int num = 0;
                    foreach (PageHolder holder in content.Children)
                    {
                        if ((holder.XamlCanvas == null) && holder.IsSelected)
                        {
                            holder.XamlCanvas = System.Windows.Markup.XamlWriter.Save(PowerInkWindow.Instance.canvas);
                        }
                        if (holder.XamlCanvas != null)
                        {
                            int iPageDisplayNo = checked(content.Children.IndexOf(holder) + 1);
                            PdfPage page = new PdfPage();
                            document.Pages.Add(page);
                            XGraphics graphics = XGraphics.FromPdfPage(page);
                            string path = string.Format("{0}" + Utils.SEPA + "{1:" + pad + "}.png", baseTempPath, iPageDisplayNo);
                            PowerInkCanvas canvas = XamlReader.Parse(holder.XamlCanvas) as PowerInkCanvas;
                            page.Width = canvas.Width + 20.0;
                            page.Height = canvas.Height + 20.0;
                            if (System.IO.File.Exists(path))
                            {
                                XImage image = XImage.FromFile(path);
                                try
                                {
                                    graphics.DrawImage(image, 10.0, 10.0, canvas.Width + 10.0, canvas.Height + 10.0);
                                }
                                finally
                                {
                                    if (image != null)
                                    {
                                        image.Dispose();
                                    }
                                }
                            }
                            else
                            {
                                // Caught below, and the method returns "".
                                throw new System.IO.FileNotFoundException("File not found Exception! " + path);
                            }
                            page.Close();
                            page = null;
                            graphics.Dispose();
                            graphics = null;
                            num = checked(num + 1);
                        }
                    }
                    if (num > 0)
                    {
                        document.Save(sFile);
                        document.Close();
                        document = null;
                        GC.Collect();
                    }
                    else
                    {
                        sFile = "";

                        if (aniGif != null)
                        {
                            aniGif = PowerInkWindow.gifPlay_Program_Kill(aniGif);
                        }
                        Utils.MessageBoxShow(LocalizationManager.LocalizationProvider.GetValue("saveNoPageExists") + "[Send Mail Error]");
                    }
                }
            }
            catch (Exception exception)
            {
                sFile = "";
                Console.Error.WriteLine(exception.Message + "\n" + exception.StackTrace);
            }
            finally
            {
                GC.Collect();
                if (aniGif != null)
                {
                    aniGif = PowerInkWindow.gifPlay_Program_Kill(aniGif);
                }
            }
            return sFile;
        }

        /// <summary>
        /// Returns the JPEG paths in page order. It returns null when there are no pages and the
        /// paths written so far when an exception occurs.
        /// </summary>
        public string[] ExportToJPGAllForMail()
        {
            if (PowerInkWindow.Instance.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.FREE_CAPTURE_MODE)
            {
                PowerInkWindow.Instance.cmdbSnapshotDesktop_Executed("FC", null);
            }
            int num;
            Dictionary<int, string> array = new Dictionary<int, string>();
            int index = 0;
            string[] strArray = null;
            string filename = "";
            try
            {
                WrapPanel content = this.scrollview.Content as WrapPanel;
                num = content.Children.Count;
                if (num < 1)
                {
                    Utils.MessageBoxShow(LocalizationManager.LocalizationProvider.GetValue("saveNoPageExists") + "[Mail Send Error]");
                    return strArray;
                }
                else
                {
                    DateTime now = DateTime.Now;
                    string filename2 = string.Format("{0}" + Utils.SEPA + "tmp" + Utils.SEPA + "{1}", PowerInkConfig.DataRootPath, now.ToString("yyyyMMddHHmmss"));
                    // Without selectedSubFolderSave a new timestamped folder is used. Otherwise
                    // destFolderSave keeps its earlier value.
                    if (selectedSubFolderSave == null)
                    {
                        destFolderSave = string.Format("{0}", filename2);
                    }
                    if (!Directory.Exists(destFolderSave))
                    {
                        Directory.CreateDirectory(destFolderSave);
                    }
                    string key = new string('0', 3);
                    int exported = 0;
                    foreach (PageHolder holder in content.Children)
                    {
                        int iPageIndex = content.Children.IndexOf(holder) + 1;
                        // As in the other exports, only the selected page without saved XAML
                        // takes the live canvas. Other pages without XAML are skipped.
                        if ((holder.XamlCanvas == null) && holder.IsSelected)
                        {
                            holder.XamlCanvas = System.Windows.Markup.XamlWriter.Save(PowerInkWindow.Instance.canvas);
                        }
                        if (holder.XamlCanvas == null)
                        {
                            continue;
                        }
                        // Three-digit page number with a timestamp in invariant culture, such as
                        // 007_<yyyyMMdd_HHmmss>.jpg for page 7. Pages past 999 get more digits.
                        filename = destFolderSave + Utils.SEPA + string.Format("{0:" + key + "}_{1}.jpg", iPageIndex, DateTime.Now.ToString("yyyyMMdd_HHmmss", DateTimeFormatInfo.InvariantInfo));
                        PowerInkCanvas content1 = null;
                        try{
                            content1 = System.Windows.Markup.XamlReader.Parse(holder.XamlCanvas) as PowerInkCanvas;
                            // The current page takes a clone of the live strokes, so ink not yet
                            // saved is included and the live collection is not shared.
                            if (holder == PowerInkWindow.Instance.CurSli)
                            {
                                content1.Strokes = PowerInkWindow.Instance.canvas.Strokes.Clone();
                            }

                            content1.ReInitCustomStrokes(false);
                        }
                        catch (Exception)
                        {
                            Utils.MessageBoxShow(string.Format("fail to export page {0}", iPageIndex));
                            continue;
                        }
                        content1.Visibility = Visibility.Visible;
                        Size constraint = new Size(content1.Width, content1.Height);
                        content1.Measure(constraint);
                        content1.Arrange(new Rect(constraint));
                        // Unlike the TIFF export, this bitmap uses the canvas size.
                        double width = content1.Width;
                        double height = content1.Height;

                        RenderTargetBitmap bmp = new RenderTargetBitmap(
                            checked((int)width),
                            checked((int)height),
                            0.0,
                            0.0, PixelFormats.Default);
                        bmp.Render(content1);
                        JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(bmp));
                        Stream stream = System.IO.File.Create(filename);
                        try
                        {
                            encoder.Save(stream);
                        }
                        finally
                        {
                            stream.Close();
                            stream.Dispose();
                        }
                        exported = checked(exported + 1);
                        array.Add(index++, filename);
                    }
                    if (exported < 1)
                    {
                        filename = "";
                        Utils.MessageBoxShow(LocalizationManager.LocalizationProvider.GetValue("saveNoPageExists") + "[Mail Send Error]");
                    }
                }
            }
            catch (Exception exception1)
            {
                Utils.MessageBoxShowError(exception1);
            }
            strArray = array.Values.ToArray<string>();
            return strArray;
        }

        /// <summary>
        /// Prints every page when curPage is null, otherwise only the page equal to curPage.
        /// bThriftPrint switches on the ink-saving colour changes.
        /// </summary>
        public void PrintPages(bool bThriftPrint, bool bAllPagePrint, PageHolder curPage=null)
        {
            try
            {
                // Stays set for the whole print. The outer finally clears it, also on the
                // zero-page return.
                PowerInkWindow.Instance.BNS_mutex_on4 = true;
                WrapPanel content = this.scrollview.Content as WrapPanel;
                if (content.Children.Count == 0)
                {
                    return;
                }
                Process aniGif = null;
                Uri containerUri = null;
                Package package = null;
                SaveCurPage();
                try
                {
                    aniGif = PowerInkWindow.playAniGif(aniGif);
                    if (!Directory.Exists(PowerInkConfig.DataRootPath + Utils.SEPA + "tmp"))
                    {
                        Directory.CreateDirectory(PowerInkConfig.DataRootPath + Utils.SEPA + "tmp");
                    }
                    string path = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp" + Utils.SEPA + "print.xps";
                    // Deleting the old print file may fail. The path then gets a random suffix and
                    // the loop checks the new name again, so it ends on the first free name.
                    while (System.IO.File.Exists(path))
                    {
                        try
                        {
                            System.IO.File.Delete(path);
                            continue;
                        }
                        catch (Exception)
                        {
                            path = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp" + Utils.SEPA + "print" + CNativeWIN32.RandomString(3) + ".xps";
                            continue;
                        }
                    }
                    containerUri = new Uri("pack://TemporaryPackageUri.xps");
                    package = Package.Open(path, FileMode.Create);
                    // The package is registered under a fixed URI for XpsDocument to resolve. It
                    // is removed after writing, since the store does not accept the same URI
                    // twice.
                    PackageStore.AddPackage(containerUri, package);
                    XpsDocument document = new XpsDocument(package, CompressionOption.NotCompressed, containerUri.AbsoluteUri);
                    FixedDocument doc = new FixedDocument();
                    System.Windows.Controls.PrintDialog printDlg = new System.Windows.Controls.PrintDialog();
                    // The printable area is read from a new PrintDialog before any queue is
                    // chosen. It is floored both before and after the common margin is taken off.
                    double printableAreaWidth = Math.Floor(printDlg.PrintableAreaWidth);
                    double printableAreaHeight = Math.Floor(printDlg.PrintableAreaHeight);
                    double d = 45.33336;
                    printableAreaWidth -= d;
                    printableAreaHeight -= d;
                    printableAreaWidth = Math.Floor(printableAreaWidth);
                    printableAreaHeight = Math.Floor(printableAreaHeight);
                    // The extra amount comes off the longer side only. The orientation is decided
                    // after this, from the reduced sizes.
                    if(printableAreaHeight < printableAreaWidth)
                    {
                        printableAreaWidth -= 18.8889;
                    }
                    else
                    {
                        printableAreaHeight -= 18.8889;
                    }
                    bool isHorizontal = false;

                    if(printableAreaHeight < printableAreaWidth)
                    {
                        isHorizontal = true;
                    }
                    double width = 0;
                    double height = 0;
                    foreach (PageHolder holder in content.Children)
                    {
                        int pageIndex = content.Children.IndexOf(holder);
                        if (curPage == null || holder == curPage)
                        {
                            if (holder.XamlCanvas != null)
                            {
                                PowerInkCanvas content1;
                                try
                                {
                                    content1 = System.Windows.Markup.XamlReader.Parse(holder.XamlCanvas) as PowerInkCanvas;
                                    content1.ReInitCustomStrokes(false);
                                }
                                catch (Exception)
                                {
                                    Utils.MessageBoxShow(string.Format("fail to export page {0}", checked(pageIndex + 1)));
                                    // A page that fails to parse stops the loop. Pages added
                                    // before it are still printed.
                                    break;
                                }
                                bool isCanvsHorizontal = false;


                                if (content1.Height < content1.Width)
                                {
                                    isCanvsHorizontal = true;
                                }
                                width = content1.Width;
                                height = content1.Height;
                                if(isCanvsHorizontal == isHorizontal)
                                { 
                                    Matrix matrix = Matrix.Identity;
                                    double scale = 1;
                                    // Takes the smaller of the two ratios so the whole canvas fits
                                    // in both directions with its aspect ratio kept.
                                    scale = printableAreaWidth / width;
                                    double scaleH = printableAreaHeight / height;
                                    double Useful_scale = scale;
                                    if (scaleH < scale)
                                    {
                                        Useful_scale = scaleH;
                                    }
                                    matrix.Scale(Useful_scale, Useful_scale);
                                    // Centres the scaled canvas in the area as it was before d was
                                    // subtracted, so the reserved margin is split evenly on both
                                    // sides.
                                    matrix.Translate((printableAreaWidth + d - width * Useful_scale) / 2, (printableAreaHeight + d - height * Useful_scale) / 2);
                                    content1.RenderTransformOrigin = new Point(0d, 0d);
                                    content1.RenderTransform = new MatrixTransform(matrix);
                                }
                                else
                                {
                                    // The canvas and the printable area have different
                                    // orientations, so the canvas is turned 90 degrees. Its height
                                    // is then fitted to the area width and its width to the area
                                    // height.
                                    Matrix matrix = Matrix.Identity;
                                    matrix.Rotate(90);
                                    double scale = 1;
                                    scale = printableAreaWidth / height;
                                    double scaleH = printableAreaHeight / width;
                                    double Useful_scale = scale;
                                    if (scaleH < scale)
                                    {
                                        Useful_scale = scaleH;
                                    }
                                    matrix.Scale(Useful_scale, Useful_scale);
                                    // Matrix.Rotate(90) turns (x, y) into (-y, x), which leaves
                                    // the rotated canvas at negative x. Adding height *
                                    // Useful_scale moves it back onto the page, and the rest
                                    // centres it. Example: area 770 x 991.11, canvas 1920x1080
                                    // gives scale 0.5162, so x = 557.5 + (815.33 - 557.5) / 2 =
                                    // 686.4 and y = (1036.44 - 991.11) / 2 = 22.67.
                                    matrix.Translate(height * Useful_scale + (printableAreaWidth + d - height * Useful_scale) / 2, (printableAreaHeight + d - width * Useful_scale) / 2);
                                    content1.RenderTransformOrigin = new Point(0d, 0d);
                                    content1.RenderTransform = new MatrixTransform(matrix);
                                }
                                // Without images, white ink and white fills or foregrounds become
                                // black on a white background.
                                if (bThriftPrint)
                                {
                                    Image[] images = content1.getAllImages();
                                    if (images == null || images.Count() == 0)
                                    {
                                        content1.Visibility = Visibility.Visible;
                                        content1.Background = Brushes.White;
                                        for (int i = 0; i < content1.Strokes.Count; i ++)
                                        {
                                            // Color equality compares the colour values, so only
                                            // opaque white strokes match.
                                            if (content1.Strokes[i].DrawingAttributes.Color == Colors.White)
                                            {
                                                content1.Strokes[i].DrawingAttributes.Color = Colors.Black;
                                            }
                                        }
                                        // Called after the stroke colours change, so it runs on
                                        // the new colours.
                                        content1.ReInitCustomStrokes(false);
                                        for (int i = 0; i < content1.Children.Count; i++)
                                        {
                                            if (content1.Children[i] is Shape)
                                            {
                                                // The brush test compares references, so only fills
                                                // set to the shared Brushes.White object are
                                                // swapped.
                                                if (((Shape)content1.Children[i]).Fill == Brushes.White)
                                                {
                                                    ((Shape)content1.Children[i]).Fill = Brushes.Black;
                                                }
                                            }
                                            else if (content1.Children[i] is Control)
                                            {
                                                if (((Control)content1.Children[i]).Foreground == Brushes.White)
                                                {
                                                    ((Control)content1.Children[i]).Foreground = Brushes.Black;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        content1.Background = Brushes.White;
                                        Image[] BGimages = content1.getBackgroundImages(0);
                                        bool isbg = false;

                                        Thickness normalThickness = new Thickness(0, 0, 0, 0);
                                        for(int i = 0; i< images.Count();i ++)
                                        {
                                            Image img = images[i];
                                            Thickness th = img.Margin;
                                            // Dark images get GrayscaleAndNegativeEffect and the
                                            // rest plain greyscale. isbg records whether a dark
                                            // image is one of the background images.
                                            if (IsBlackStyle(img))
                                            {
                                                
                                                img.Effect = GrayscaleAndNegativeEffect.Instance;
                                                if (!isbg&BGimages != null && BGimages.Count() >0)
                                                {
                                                    for (int j = 0; j < BGimages.Count(); j++)
                                                    {
                                                        if (images[i] == BGimages[j])
                                                        {
                                                            isbg = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                img.Effect = PowerInkWindow.dsGrayScaleEffect0;
                                            }
                                            // A background image with a margin, placed in a parent
                                            // other than the canvas, has its offset moved from the
                                            // margin to a translation on the parent. Right and
                                            // bottom margins are dropped.
                                            if (!(normalThickness == th) && !((FrameworkElement)img.Parent == content1))
                                            {
                                                bool imgBG = false;
                                                for (int j = 0; j < BGimages.Count(); j++)
                                                {
                                                    if (img == BGimages[j])
                                                    {
                                                        imgBG = true;
                                                        break;
                                                    }
                                                }
                                                if (imgBG)
                                                {

                                                    img.Margin = normalThickness;
                                                    MatrixTransform mt = new MatrixTransform(1, 0, 0, 1, th.Left, th.Top);
                                                    ((FrameworkElement)img.Parent).RenderTransform = mt;

                                                }
                                            }
                                            else if (!(normalThickness == th))
                                            {
                                                img.Effect = null;
                                                isbg = false;
                                            }
                                        }
                                        //最後にStrokesの白黒化
                                        if (isbg)
                                        {
                                            for (int i = 0; i < content1.Strokes.Count; i++)
                                            {
                                                if (content1.Strokes[i].DrawingAttributes.Color == Colors.White)
                                                {
                                                    content1.Strokes[i].DrawingAttributes.Color = Colors.Black;
                                                }
                                                else if (content1.Strokes[i].DrawingAttributes.Color == Colors.Black)
                                                {
                                                    content1.Strokes[i].DrawingAttributes.Color = Colors.White;
                                                }
                                            }
                                            content1.ReInitCustomStrokes(false);
                                        }
                                    }
                                }

                                    // The canvas is laid out at its own size. RenderTransform does
                                    // not change layout, so the FixedPage gets the canvas size,
                                    // not the paper size.
                                    Size constraint = new Size(content1.Width, content1.Height);
                                    content1.Measure(constraint);
                                    content1.Arrange(new Rect(constraint));

                                System.Windows.Documents.PageContent page = new System.Windows.Documents.PageContent();
                                FixedPage fPage = new FixedPage();
                                fPage.Children.Add(content1);

                                fPage.Width = constraint.Width;
                                fPage.Height = constraint.Height;
                                fPage.RenderSize = constraint;
                                ((System.Windows.Markup.IAddChild)page).AddChild((object)fPage);
                                doc.Pages.Add(page);
                            }
                        }
                    }
                    // The same FixedDocument is written to the temporary XPS file here and later
                    // sent to the print queue.
                    XpsDocumentWriter writer1 = XpsDocument.CreateXpsDocumentWriter(document);
                    writer1.Write(((IDocumentPaginatorSource)doc).DocumentPaginator);
                    package.Flush();
                    document.Close();
                    package.Close();
                    PackageStore.RemovePackage(containerUri);
                    if (aniGif != null)
                    {
                        aniGif = PowerInkWindow.gifPlay_Program_Kill(aniGif);
                    }

                    // The queue and ticket are reset to the machine default each time before the
                    // dialog opens.
                    printDlg.PrintQueue = System.Printing.LocalPrintServer.GetDefaultPrintQueue();
                    printDlg.PrintTicket = printDlg.PrintQueue.DefaultPrintTicket;
                    printDlg.PrintTicket.OutputQuality = System.Printing.OutputQuality.Normal;

                    {
                        System.Nullable<bool> result = printDlg.ShowDialog();
                        if (result == true && !(result == null))
                        {
                            XpsDocumentWriter writer2 = System.Printing.PrintQueue.CreateXpsDocumentWriter(printDlg.PrintQueue);
                            // WriteAsync returns at once, so printing can still run after this
                            // method has returned and BNS_mutex_on4 has been cleared.
                            writer2.WriteAsync(doc, printDlg.PrintTicket);
                        }
                    }
                }
                catch (Exception exception1)
                {
                    if (aniGif != null)
                    {
                        aniGif = PowerInkWindow.gifPlay_Program_Kill(aniGif);
                    }
                    if (package != null)
                    {
                        PackageStore.RemovePackage(containerUri);
                        package.Close();
                    }
                    Utils.MessageBoxShow("Failed to print\n" + exception1.Message);
                }
            }
            finally
            {
                PowerInkWindow.Instance.BNS_mutex_on4 = false;
            }
        }
        /// <summary>
        /// Decides whether an image is mostly dark by sampling 2000 random pixels from its file.
        /// </summary>
        private bool IsBlackStyle(Image imgBG)
        {
            bool bRet = false;
            int x = 0, y = 0;
            int iWidth = 0;
            int iHeight = 0;
            
            var bitmap = new System.Drawing.Bitmap(imgBG.Source.ToString().Replace("file:///", ""));
            double color_all = 0.0f, color_all_inv = 0.0f;
            try
            {
        
            iWidth = bitmap.Width;
            iHeight = bitmap.Height;
            System.Drawing.Color Pixelcolor;
            int max = 2000;
            int count = 0;
            while(count < max)
            {
                x = Utils.randomInt(1, iWidth);
                y = Utils.randomInt(1, iHeight);
                Pixelcolor = bitmap.GetPixel(x, y);
                // Luma with the common 0.30/0.59/0.11 weights, from 0 to 255.
                double color = Pixelcolor.R * 0.30 + Pixelcolor.G * 0.59 + Pixelcolor.B * 0.11;
                double color_inv = (255- color);
                color_all += color;
                color_all_inv += color_inv;
                count++;
            }
            }
            finally
            {
                bitmap.Dispose();
            }
            // Comparing the sum with the sum of 255 - luma is the same as testing for a mean luma
            // below 127.5. Example: a mean of 100 gives 200000 against 310000, so the image counts
            // as dark.
            if(color_all < color_all_inv)
            {
                bRet = true;
            }
            return bRet;
        }

        private void btnHideWindow_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// This getter has side effects. It matches m_PageCount to the number of WrapPanel children
        /// and calls pageCountChangedHandlers, when set, with the new count.
        /// </summary>
        public int PageCount
        {
            get
            {
                int tmpPageCount = m_PageCount;
                if (this.scrollview.Content is WrapPanel)
                {
                    WrapPanel content = this.scrollview.Content as WrapPanel;
                    int iCurPageCount = content.Children.Count;
                    if (iCurPageCount != m_PageCount)
                    {
                        if (this.pageCountChangedHandlers != null) this.pageCountChangedHandlers(iCurPageCount);
                        m_PageCount = iCurPageCount;
                    }
                }
                else
                {
                    // Content that is not a WrapPanel counts as zero pages.
                    int iCurPageCount = 0;
                    if (iCurPageCount != m_PageCount)
                    {
                        if (this.pageCountChangedHandlers != null) this.pageCountChangedHandlers(iCurPageCount);
                        m_PageCount = iCurPageCount;
                    }
                }

                // performPageCounterViewer is called with false when the count drops to zero and
                // with true when it leaves zero.
                if (m_PageCount == 0)
                {
                    if (tmpPageCount != m_PageCount)
                    {
                        performPageCounterViewer(false);
                    }
                }
                else
                {
                    if (tmpPageCount == 0)
                    {
                        performPageCounterViewer(true);
                    }
                }
                return m_PageCount;
            }
        }

        private void performPageCounterViewer(bool p)
        {
            if (this.pageCounterViewerHandlers != null)
            {
                this.pageCounterViewerHandlers(p);
            }
        }
    }
}
