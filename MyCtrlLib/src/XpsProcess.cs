using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Documents;
using System.IO;
using System.Windows.Controls;

namespace MyCtrlLib
{
    class XpsProcess : IDisposable 
    {
        #region 生成XPS的图片
        public void xpsProcessMethod(int dbl_dpi, DocumentPage docPage, string filePath)
        {
            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                RenderTargetBitmap rtb;
                Size docSize = docPage.Size;
                // Pixel size and DPI both scale by dbl_dpi, so an 816×1056 page at 2 gives
                // 1632×2112 pixels at 192 DPI. Page size is truncated before scaling.
                rtb = new RenderTargetBitmap((int)docSize.Width * dbl_dpi, (int)docPage.Size.Height * dbl_dpi, dbl_dpi * 96, dbl_dpi * 96, System.Windows.Media.PixelFormats.Default);
                rtb.Render(docPage.Visual);
                JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(rtb));
                encoder.Save(stream);
                stream.Close();
                // The page is disposed here, so callers must not use it afterwards.
                docPage.Dispose();
            }
        }
        #endregion
        #region IDisposable 成员

        public void Dispose()
        {
        }
        #endregion
    }
}
