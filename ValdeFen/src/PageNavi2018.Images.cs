using PenTouchCommon;
using PowerInkLib;
/*
 * Turns image and slide files into pages of the navigator's page list and into backgrounds of the
 * ink canvas. isBigFile normalises a path and, when the picture is larger than a size limit,
 * replaces it with a cached, scaled-down JPEG made by a bundled converter process. The import
 * methods then wrap the bitmap in a background Image. ImportImageForReplace places that Image on
 * the live canvas. The NoMove variants instead serialise a fresh canvas into a new PageHolder
 * inserted after PowerInkWindow.Instance.PivotSli, then move the pivot to that page so repeated
 * imports land in order. InsertImage relocates the page that ImportImage makes current so it sits
 * right after the page that was current before.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Markup;
using System.Threading;

using System.Linq;
using System.Xml.Linq;
using System.Resources;
using Microsoft.Win32;

namespace ValdeFen
{
    /// <summary>
    /// Interaction logic for PageNavi2018.xaml
    /// </summary>
    public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup,IContentsLibControl
    {
        /// <summary>
        /// Returns the bitmap to show for docPath, and through ref may replace docPath with a temp
        /// copy or a reduced JPEG, so callers must use the updated path afterwards.
        /// </summary>
        public BitmapImage isBigFile(ref string docPath)
        {
            byte[] bytes1 = Utils.StringToByteUTF8(docPath);
            byte[] bytes2 = Utils.StringToByteANSI(docPath);

            // A byte count that differs between the UTF-8 and ANSI forms means the path holds
            // characters the two encodings store differently. Such a file is first copied to the
            // temp folder under a name built from the path's GetMD5 result plus the original
            // extension.
            if (bytes1.Length != bytes2.Length)
            {
                FileInfo fi = new FileInfo(docPath);
                string outputPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "imgsrc" + CNativeWIN32.GetMD5(docPath).ToLower() + fi.Extension);
                // The copy is made only once; a later call for the same path reuses the existing
                // temp file.
                if (!File.Exists(outputPath))
                {
                    fi.CopyTo(outputPath);
                    docPath = outputPath;
                }
                else
                {
                    docPath = outputPath;
                }
            }
            BitmapImage img = new BitmapImage(new Uri(docPath));
            // Size limit in pixels for either side: 4000 when the quality setting is above 8,
            // otherwise 2000 on screens narrower than 1920 and 4000 on wider ones.
            float MAXSIZE = 2000;
            if (8 < RegiHelperSrc.Instance.DocConvertQuility789Pro)
            {
                System.Drawing.Rectangle scr = RegHelperCom.CurrentScreen.Bounds;

                if (scr.Width < 1920)
                {
                    MAXSIZE = 4000;
                }
                else
                {
                    MAXSIZE = 4000;
                }
            }
            else
            {
                MAXSIZE = RegHelperCom.CurrentScreen.Bounds.Width < 1920 ? 2000 : 4000;
            }

            // Only images with a side over the limit are reduced; smaller ones return the bitmap
            // already loaded, with docPath unchanged apart from any temp copy.
            if (MAXSIZE < img.PixelWidth || MAXSIZE < img.PixelHeight)
            {
                string ffmpegPath = App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + @"Effect" + Utils.SEPA + "ffmpeg.exe";
                // The converter executable is written out from the embedded resource only when it
                // is not already present in the Effect folder, so the extraction normally happens
                // once.
                if (!File.Exists(ffmpegPath))
                {
                    Directory.CreateDirectory(App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect");
                    using (Stream resourceStream = new MemoryStream(ValdeFen.Properties.Resources.ffmpeg))
                    {
                        if (resourceStream != null)
                        {
                            BinaryReader br = new BinaryReader(resourceStream);
                            FileStream fs = new FileStream(ffmpegPath, FileMode.Create);
                            BinaryWriter bw = new BinaryWriter(fs);
                            byte[] buff = new byte[resourceStream.Length];

                            resourceStream.Read(buff, 0, buff.Length);
                            bw.Write(buff);

                            br.Close();
                            bw.Close();
                            resourceStream.Close();
                        }
                    }
                }

                float ratioW = 1.0f;
                float ratioH = 1.0f;
                float ratio = 1.0f;

                ratioW = MAXSIZE / (float)img.PixelWidth;
                ratioH = MAXSIZE / (float)img.PixelHeight;

                // The smaller of the two ratios is chosen so that both sides end within the limit
                // while the aspect ratio is kept, e.g. 6000x3000 with limit 4000 gives ratioW
                // 0.667 and ratioH 1.333, so 4000x2000.
                if (ratioW < ratioH)
                {
                    ratio = ratioW;
                }
                else
                {
                    ratio = ratioH;
                }

                int szWidth = 33;
                int szHeight = 33;

                szWidth = Convert.ToInt32(img.PixelWidth * ratio);
                szHeight = Convert.ToInt32(img.PixelHeight * ratio);

                // Rounding an extreme aspect ratio can give 0 for the short side, so each side is
                // kept at least 1 pixel.
                if (szWidth < 1)
                {
                    szWidth = 1;
                }
                if (szHeight < 1)
                {
                    szHeight = 1;
                }

                string outputPath = docPath + ".jpg";
                string dirSave = PowerInkConfig.DataRootPath + Utils.SEPA + PageDocuFileSubFolder;
                if (!Directory.Exists(dirSave))
                {
                    Directory.CreateDirectory(dirSave);
                }
                // The reduced file lives in the data folder's page-document subfolder and is named
                // from the GetMD5 result of the current docPath, so the same source maps to the
                // same JPEG and is converted only once.
                outputPath = dirSave + Utils.SEPA + "imgbig" + CNativeWIN32.GetMD5(docPath).ToLower() + ".jpg";

                if (!File.Exists(outputPath))
                {
                    Process process = new Process();
                    ProcessStartInfo StartInfo = new ProcessStartInfo();
                    StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    FileInfo fi = new FileInfo(ffmpegPath);

                    StartInfo.WorkingDirectory = fi.DirectoryName;
                    StartInfo.FileName = ffmpegPath;

                    // The arguments ask the converter to read docPath (-i) and write outputPath at
                    // the computed size (-s WxH). Both paths are quoted so spaces survive.
                    StartInfo.Arguments = " -i \"" + docPath + "\" -s " + szWidth + "x" + szHeight + " \"" + outputPath + "\"";

                    process.StartInfo = StartInfo;
                    process.Start();
                    process.WaitForExit();

                    int nTryCount = 0;
                    // After the process exits, the loop polls for the output every 100 ms for
                    // about ten seconds before giving up.
                    while (!File.Exists(outputPath))
                    {
                        Thread.Sleep(100);
                        if (100 < nTryCount++)
                        {
                            break;
                        }
                    }

                    Thread.Sleep(100);

                    // If the output never appeared, img stays the full-size original and docPath
                    // is not redirected.
                    if (File.Exists(outputPath))
                    {
                        img = new BitmapImage(new Uri(outputPath));
                        docPath = outputPath;
                    }
                }
                else
                {
                    img = new BitmapImage(new Uri(outputPath));
                    docPath = outputPath;
                }
            }
            return img;
        }

        /// <summary>
        /// Linear search by reference over the page list. It returns the child index of pageHolder,
        /// or -1 when it is not in the panel.
        /// </summary>
        public int getIndex(PageHolder pageHolder)
        {
            int index = -1;
            WrapPanel wrapPanel = (WrapPanel)scrollview.Content;

            for (int i = 0; i < wrapPanel.Children.Count; i++)
            {
                if (wrapPanel.Children[i] == pageHolder)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }
        /// <summary>
        /// Replaces the background of the page currently on the live canvas with the image at
        /// docPath. A nStretch of 0 fills the canvas, and any other value keeps natural size and is
        /// used as a height in the vertical offset. The process returned by playAniGif is ended
        /// through gifPlay_Program_Kill on every exit path.
        /// </summary>
        public void ImportImageForReplace(string docPath, int nStretch)
        {
            Process process = null;
            process = PowerInkWindow.playAniGif(process);
            try
            {
                IsCombineDocument = false;

                PowerInkWindow main = (PowerInkWindow)Application.Current.MainWindow;
                try
                {
                    BitmapImage img = new BitmapImage(new Uri(docPath));
                    Image image = new Image();
                    // The BACKGROUND tag is how background images are told apart from other canvas
                    // children, including in the removal loop below.
                    image.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.BACKGROUND, image, docPath);
                    Panel.SetZIndex(image, 0);
                    image.Source = img;

                    if (nStretch == 0)
                    {
                        image.Stretch = Stretch.Fill;
                    }
                    else
                        image.Stretch = Stretch.None;

                    // The order of this group matters: child 2 must stay the TranslateTransform,
                    // because it is cast by index further down.
                    TransformGroup transformGroup = new TransformGroup();
                    transformGroup.Children.Add(new RotateTransform(0));
                    transformGroup.Children.Add(new ScaleTransform(1, 1));
                    transformGroup.Children.Add(new TranslateTransform(0, 0));
                    transformGroup.Children.Add(new MatrixTransform());
                    image.RenderTransform = transformGroup;
                    image.RenderTransformOrigin = new Point(0.5, 0.5);
                    // Not hit-testable, so pen and mouse input passes through the picture to the
                    // canvas.
                    image.IsHitTestVisible = false;

                    if (IsCombineDocument)
                    {
                        ((TranslateTransform)transformGroup.Children[2]).X = 10;
                        ((TranslateTransform)transformGroup.Children[2]).Y = 10 + PowerInkWindow.SHeight() * this.xpsPageIndex;

                        image.Width = PowerInkWindow.SWidth() - 20;
                        image.Height = PowerInkWindow.SHeight() - 20;

                        //background Opacity조정
                        if (IsBackgroundOpacity)
                        {
                            SolidColorBrush brush = new SolidColorBrush();
                            brush.Opacity = 0;
                            main.canvas.Background = brush;
                        }
                        else
                        {
                            main.canvas.Background = Brushes.White;
                        }

                        main.canvas.Children.Insert(0, image);

                        main.canvas.Height = PowerInkWindow.SHeight() * (this.xpsPageIndex + 1);
                    }
                    else
                    {
                        PowerInkCanvas newInkCanvas = PowerInkWindow.Instance.canvas;
                        for (int i = 0; i < newInkCanvas.Children.Count; i++)
                        {
                            // Images with no Tag or with a BACKGROUND tag count as old backgrounds
                            // to clear before the new one is added.
                            if (newInkCanvas.Children[i] is Image && (((Image)newInkCanvas.Children[i]).Tag == null || ((ItemDesc)((Image)newInkCanvas.Children[i]).Tag).ContentType == ItemDesc.CONTENT_TYPE.BACKGROUND))
                            {
                                newInkCanvas.Children.RemoveAt(i--);
                            }
                        }

                        if (nStretch != 0)
                        {
                            newInkCanvas.Width = PowerInkWindow.SWidth();
                            newInkCanvas.Height = PowerInkWindow.SHeight();
                        }

                        // With IsBackgroundOpacity the canvas gets a fully transparent brush
                        // instead of white, so whatever lies behind the canvas shows through
                        // around the image.
                        if (IsBackgroundOpacity)
                        {
                            SolidColorBrush brush = new SolidColorBrush();
                            brush.Opacity = 0;
                            newInkCanvas.Background = brush;
                        }
                        else
                        {
                            newInkCanvas.Background = Brushes.White;
                        }

                        newInkCanvas.Children.Add(image);
                        InkCanvas.SetLeft(image, 0);

                        if (nStretch == 0)
                        {
                            InkCanvas.SetTop(image, 0);
                        }
                        else
                        {
                            // Vertical offset for natural-size images, e.g. canvas height 1080,
                            // nStretch 1080 and ratioY 1 give 0 from the first two terms, so top
                            // ends at rectOffset. nStretch / 3 is integer division, so 1000
                            // contributes 333.
                            Double top = -(newInkCanvas.Height - nStretch) / 2;
                            top -= (nStretch / 3) * (PowerInkWindow.ratioY - 1);
                            top = top - PowerInkWindow.rectOffset * (PowerInkWindow.ratioY - 1) + PowerInkWindow.rectOffset;
                            if ((int)(PowerInkWindow.ratioY * 100) == 125)
                            {
                                top -= (Double)nStretch * 0.0166666666666667;
                            }
                            InkCanvas.SetTop(image, top);
                        }

                        ((TranslateTransform)transformGroup.Children[2]).X = 0;
                        ((TranslateTransform)transformGroup.Children[2]).Y = 0;

                        if (nStretch != 0)
                        {
                            image.Width = PowerInkWindow.SWidth() - 0;
                            image.Height = PowerInkWindow.SHeight() - 0;
                        }

                        double imgRatio = image.Source.Width / image.Source.Height;
                        int direction = 4;

                        double srcH = image.Source.Height / PowerInkWindow.SHeight();
                        double srcW = image.Source.Width / PowerInkWindow.SWidth();

                        // Percentage by which the image's width/height ratio differs from
                        // ratioScr. For example, with ratioScr 1.78 a 0.75 image gives about 58,
                        // which is above 45 and selects direction 2, while a 2.7 image gives about
                        // -52, which is below -45 and selects direction 1.
                        double valRatio = ((double)PowerInkWindow.ratioScr - (double)imgRatio) / (double)PowerInkWindow.ratioScr * 100;

                        // A nonzero nStretch picks direction 5, which falls to the default case
                        // and keeps the canvas at screen size.
                        if (nStretch != 0)
                        {
                            direction = 5;
                        }
                        else
                            if (45 < valRatio)
                        {
                            direction = 2;
                        }
                        else
                                if (valRatio < (-45))
                        {
                            direction = 1;
                        }
                        else
                        {
                            direction = 4;
                        }

                        switch (direction)
                        {
                            case 1:
                                {
                                    // Very wide image: the canvas width is scaled to keep the
                                    // aspect at screen height, e.g. 4000x1500 on a 1920x1080
                                    // screen gives srcH 1.389 and a 2880x1080 canvas.
                                    if (image.Source.Width >= PowerInkWindow.SWidth() * 1.9)
                                    {
                                        newInkCanvas.Width = image.Source.Width / srcH;
                                        image.Width = newInkCanvas.Width;
                                        newInkCanvas.Height = PowerInkWindow.SHeight();
                                        image.Height = newInkCanvas.Height;
                                    }
                                    else
                                    {
                                        newInkCanvas.Width = PowerInkWindow.SWidth();
                                        image.Width = newInkCanvas.Width;
                                        newInkCanvas.Height = image.Source.Height / srcW;
                                        image.Height = newInkCanvas.Height;

                                        // The image keeps the height computed from srcW, while the
                                        // canvas height is set back to the screen height.
                                        newInkCanvas.Height = PowerInkWindow.SHeight();
                                    }
                                    break;
                                }

                            case 2:
                                {
                                    // Very tall image: width stays at screen width and height
                                    // follows the aspect ratio. Otherwise, width follows the
                                    // aspect at screen height.
                                    if (image.Source.Height >= PowerInkWindow.SHeight() * 1.9)
                                    {
                                        newInkCanvas.Width = PowerInkWindow.SWidth();
                                        image.Width = newInkCanvas.Width;
                                        newInkCanvas.Height = image.Source.Height / srcW;
                                        image.Height = newInkCanvas.Height;
                                    }
                                    else
                                    {
                                        newInkCanvas.Width = image.Source.Width / srcH;
                                        image.Width = newInkCanvas.Width;
                                        newInkCanvas.Height = PowerInkWindow.SHeight();
                                        image.Height = newInkCanvas.Height;
                                    }
                                    break;
                                }

                            case 3:
                                {
                                    //원래 PPT이미지 크기로 설정
                                    newInkCanvas.Width = image.Source.Width;
                                    newInkCanvas.Height = image.Source.Height;
                                    image.Width = newInkCanvas.Width;
                                    image.Height = newInkCanvas.Height;
                                    break;
                                }

                            case 4:
                            default:
                                {
                                    newInkCanvas.Width = PowerInkWindow.SWidth();
                                    image.Width = newInkCanvas.Width;
                                    newInkCanvas.Height = PowerInkWindow.SHeight();
                                    image.Height = newInkCanvas.Height;
                                    break;
                                }
                        }
                    }

                    // Raised after every successful replacement so bindings on PageCount re-read
                    // it.
                    NotifyPropertyChanged("PageCount");
                }
                catch (Exception exc)
                {
                    if (process != null) process = PowerInkWindow.gifPlay_Program_Kill(process);
                    office2XpsErrorProcess(exc.Message);
                }
            }
            catch (Exception exc)
            {
                if (process != null) process = PowerInkWindow.gifPlay_Program_Kill(process);
                office2XpsErrorProcess(exc.Message);
            }
            finally
            {
                if (process != null) process = PowerInkWindow.gifPlay_Program_Kill(process);
            }
        }

        /// <summary>
        /// p is passed straight to ImportImage. The page that the import leaves as CurSli is then
        /// moved to sit right after the page that was current before, e.g. from index 7 to 4 when
        /// the old current page was at 3.
        /// </summary>
        public void InsertImage(string sPath, int p)
        {
            PowerInkWindow main = (PowerInkWindow)Application.Current.MainWindow;

            WrapPanel wp = scrollview.Content as WrapPanel;

            int curLocation = -1;

            curLocation = wp.Children.IndexOf(main.CurSli);

            ImportImage(sPath, p);

            int nextLocation = wp.Children.IndexOf(main.CurSli);

            // Nothing is moved when the new current page ends at index 0 or 1.
            if (nextLocation <= 1)
                return;

            // When there was no current page beforehand (index -1), the new page stays where
            // ImportImage put it.
            if (curLocation >= 0)
            {
                wp.Children.Remove(main.CurSli);
                wp.Children.Insert(curLocation + 1, main.CurSli);
            }

            main.CurSli.BringIntoView();
        }
        /// <summary>
        /// Builds a new page from docPath without changing which page is shown. It returns
        /// m_selectedPageHolder, which still holds the earlier page if the import failed.
        /// </summary>
        public PageHolder ImportImageNoMove(string docPath, int nStretch)
        {
            try
            {
                IsCombineDocument = false;

                PowerInkWindow main = (PowerInkWindow)Application.Current.MainWindow;

                try
                {
                    BitmapImage img = new BitmapImage(new Uri(docPath));
                    Image image = new Image();
                    image.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.BACKGROUND, image, docPath);
                    Panel.SetZIndex(image, 0);
                    image.Source = img;

                    if (nStretch == 0)
                    {
                        image.Stretch = Stretch.Fill;
                    }
                    else
                        image.Stretch = Stretch.None;

                    TransformGroup transformGroup = new TransformGroup();
                    transformGroup.Children.Add(new RotateTransform(0));
                    transformGroup.Children.Add(new ScaleTransform(1, 1));
                    transformGroup.Children.Add(new TranslateTransform(0, 0));
                    transformGroup.Children.Add(new MatrixTransform());
                    image.RenderTransform = transformGroup;
                    image.RenderTransformOrigin = new Point(0.5, 0.5);
                    image.IsHitTestVisible = false;

                    if (IsCombineDocument)
                    {
                        ((TranslateTransform)transformGroup.Children[2]).X = 10;
                        ((TranslateTransform)transformGroup.Children[2]).Y = 10 + PowerInkWindow.SHeight() * this.xpsPageIndex;

                        image.Width = PowerInkWindow.SWidth() - 20;
                        image.Height = PowerInkWindow.SHeight() - 20;

                        //background Opacity조정
                        if (IsBackgroundOpacity)
                        {
                            SolidColorBrush brush = new SolidColorBrush();
                            brush.Opacity = 0;
                            main.canvas.Background = brush;
                        }
                        else
                        {
                            main.canvas.Background = Brushes.White;
                        }

                        main.canvas.Children.Insert(0, image);

                        main.canvas.Height = PowerInkWindow.SHeight() * (this.xpsPageIndex + 1);
                    }
                    else
                    {
                        // The page gets its own canvas, never the live one, which is serialised
                        // below into the page's XamlCanvas string.
                        PowerInkCanvas newInkCanvas = new PowerInkCanvas();

                        newInkCanvas.Width = PowerInkWindow.SWidth();
                        newInkCanvas.Height = PowerInkWindow.SHeight();

                        //background Opacity조정
                        if (IsBackgroundOpacity)
                        {
                            SolidColorBrush brush = new SolidColorBrush();
                            brush.Opacity = 0;
                            newInkCanvas.Background = brush;
                        }
                        else
                        {
                            newInkCanvas.Background = Brushes.White;
                        }

                        newInkCanvas.Children.Add(image);
                        InkCanvas.SetLeft(image, 0);

                        if (nStretch == 0)
                        {
                            InkCanvas.SetTop(image, 0);
                        }
                        else
                        {
                            Double top = -(newInkCanvas.Height - nStretch) / 2;
                            top -= (nStretch / 3) * (PowerInkWindow.ratioY - 1);
                            top = top - PowerInkWindow.rectOffset * (PowerInkWindow.ratioY - 1) + PowerInkWindow.rectOffset;
                            if ((int)(PowerInkWindow.ratioY * 100) == 125)
                            {
                                top -= (Double)nStretch * 0.0166666666666667;
                            }
                            InkCanvas.SetTop(image, top);
                        }

                        ((TranslateTransform)transformGroup.Children[2]).X = 0;
                        ((TranslateTransform)transformGroup.Children[2]).Y = 0;

                        // Size is set before XamlWriter.Save so the saved markup carries the
                        // screen-sized image.
                        image.Width = PowerInkWindow.SWidth() - 0;
                        image.Height = PowerInkWindow.SHeight() - 0;

                        PageHolder newPage = new PageHolder();
                        newPage.CreateTime = DateTime.Now;
                        newPage.Margin = new Thickness(1, 1, 1, 1);
                        newPage.XamlCanvas = XamlWriter.Save(newInkCanvas);
                        // The thumbnail is made from docPath at 400x225.
                        newPage.IconPath = MakePageIcon(docPath, 400d, 225d, newPage.IconPath);
                        // Width and Height are in device-independent units, not pixels, so they
                        // depend on the image's DPI.
                        newPage.ImgWidth = img.Width;
                        newPage.ImgHeight = img.Height;

                        newPage.strImgPath = docPath;

                        WrapPanel wrapPanel = (WrapPanel)scrollview.Content;

                        // The new page goes right after PivotSli. A pivot that is missing from the
                        // panel, or no pivot at all, appends to the end.
                        if (PowerInkWindow.Instance.PivotSli != null)
                        {
                            int pivot = getIndex(PowerInkWindow.Instance.PivotSli);

                            if (-1 < pivot && pivot < wrapPanel.Children.Count)
                            {
                                wrapPanel.Children.Insert(pivot + 1, newPage);
                            }
                            else
                            {
                                wrapPanel.Children.Add(newPage);
                            }
                        }
                        else
                        {
                            wrapPanel.Children.Add(newPage);
                        }

                        // Moving the pivot to the new page makes a run of imports keep their
                        // order, e.g. pivot at 2 puts the first at 3 and the next at 4.
                        PowerInkWindow.Instance.PivotSli = newPage;

                        newPage.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                        newPage.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);

                        m_selectedPageHolder = newPage;
                    }

                    NotifyPropertyChanged("PageCount");
                }
                catch (Exception exc)
                {
                    office2XpsErrorProcess(exc.Message);
                }

                // These calls run even after a failed import, because the inner catch only reports
                // the error.
                main.canvasInkPresenterSizeSync();
                main.ZoomViewCallTime = CNativeWIN32.TickMillis();
                main.zoomViewInit(false);
            }
            catch (Exception exc)
            {
                office2XpsErrorProcess(exc.Message);
            }
            return m_selectedPageHolder;
        }
        /// <summary>
        /// Like ImportImageNoMove, but always fills and fits the image to screen width. The canvas
        /// grows in height for tall pages according to zoomRatio and pdfZoomScale.
        /// </summary>
        public PageHolder ImportImageNoMove2(string docPath, double zoomRatio)
        {
            try
            {
                IsCombineDocument = false;
                PowerInkWindow main = (PowerInkWindow)Application.Current.MainWindow;

                try
                {
                    BitmapImage img = new BitmapImage(new Uri(docPath));
                    Image image = new Image();
                    image.Tag = new ItemDesc(ItemDesc.CONTENT_TYPE.BACKGROUND, image, docPath);
                    Panel.SetZIndex(image, 0);
                    image.Source = img;
                    image.Stretch = Stretch.Fill;

                    TransformGroup transformGroup = new TransformGroup();
                    transformGroup.Children.Add(new RotateTransform(0));
                    transformGroup.Children.Add(new ScaleTransform(1, 1));
                    transformGroup.Children.Add(new TranslateTransform(0, 0));
                    transformGroup.Children.Add(new MatrixTransform());
                    image.RenderTransform = transformGroup;
                    image.RenderTransformOrigin = new Point(0.5, 0.5);
                    image.IsHitTestVisible = false;

                    PowerInkCanvas newInkCanvas = new PowerInkCanvas();

                    newInkCanvas.Width = PowerInkWindow.SWidth();
                    newInkCanvas.Height = PowerInkWindow.SHeight();

                    // e.g. img.Height 3000, pdfZoomScale 2 and zoomRatio 1 give 1500, which
                    // exceeds a 1080 screen height, so the canvas becomes 1500 tall. The canvas
                    // never shrinks below the screen height.
                    double H = img.Height / pdfZoomScale * zoomRatio;

                    if (newInkCanvas.Height < H)
                    {
                        newInkCanvas.Height = H;
                    }

                    if (IsBackgroundOpacity)
                    {
                        SolidColorBrush brush = new SolidColorBrush();
                        brush.Opacity = 0;
                        newInkCanvas.Background = brush;
                    }
                    else
                    {
                        newInkCanvas.Background = Brushes.White;
                    }

                    newInkCanvas.Children.Add(image);
                    InkCanvas.SetLeft(image, 0);
                    InkCanvas.SetTop(image, 0);

                    ((TranslateTransform)transformGroup.Children[2]).X = 0;
                    ((TranslateTransform)transformGroup.Children[2]).Y = 0;

                    double zoom = 1;

                    double Width = PowerInkWindow.SWidth() * zoom;

                    image.Width = Width;
                    // Height keeps the pixel aspect at screen width, e.g. a 1240x1754 image at
                    // width 1920 becomes about 2716 tall.
                    image.Height = img.PixelHeight * Width / img.PixelWidth;

                    // With zoom fixed at 1 this left offset is always 0.
                    InkCanvas.SetLeft(image, (PowerInkWindow.SWidth() - Width) / 2);

                    PageHolder newPage = new PageHolder();
                    newPage.CreateTime = DateTime.Now;
                    newPage.Margin = new Thickness(1, 1, 1, 1);
                    newPage.XamlCanvas = XamlWriter.Save(newInkCanvas);
                    newPage.IconPath = MakePageIcon(docPath, 400d, 225d, newPage.IconPath);
                    newPage.ImgWidth = img.Width;
                    newPage.ImgHeight = img.Height;
                    newPage.strImgPath = docPath;

                    WrapPanel wrapPanel = (WrapPanel)scrollview.Content;

                    if (PowerInkWindow.Instance.PivotSli != null)
                    {
                        int pivot = getIndex(PowerInkWindow.Instance.PivotSli);

                        if (-1 < pivot && pivot < wrapPanel.Children.Count)
                        {
                            wrapPanel.Children.Insert(pivot + 1, newPage);
                        }
                        else
                        {
                            wrapPanel.Children.Add(newPage);
                        }
                    }
                    else
                    {
                        wrapPanel.Children.Add(newPage);
                    }

                    PowerInkWindow.Instance.PivotSli = newPage;

                    newPage.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                    newPage.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);

                    m_selectedPageHolder = newPage;

                    NotifyPropertyChanged("PageCount");
                }
                catch (Exception exc)
                {
                    office2XpsErrorProcess(exc.Message);
                }

                main.canvasInkPresenterSizeSync();
                main.ZoomViewCallTime = CNativeWIN32.TickMillis();
                main.zoomViewInit(false);
            }
            catch (Exception exc)
            {
                office2XpsErrorProcess(exc.Message);
            }
            return m_selectedPageHolder;
        }

        /// <summary>
        /// Lets the user pick a slide file and hands it to ImportPptToXps. Cancelling does nothing,
        /// and errors are shown in a message box.
        /// </summary>
        private void btnAddPpt_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fileDlg = new System.Windows.Forms.OpenFileDialog();

            fileDlg.DefaultExt = "*.ppt";
            fileDlg.Filter = "PowerPoint File|*.ppt;*.pptm;*.pps;*.pptx;*.ppsx|All Files (*.*)|*.*";

            try
            {
                if (fileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ImportPptToXps(fileDlg.FileName);
                }
            }
            catch (Exception exc)
            {
                Utils.MessageBoxShow("File Open Error : " + exc.Message);
            }
            // The control is made visible again whether or not a file was chosen or the import
            // failed.
            this.Visibility = Visibility.Visible;
        }
    }
}
