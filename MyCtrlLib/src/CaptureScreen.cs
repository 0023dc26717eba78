/*
 * Captures screen pixels into System.Drawing bitmaps through GDI and User32 calls, and saves
 * bitmaps to files. ScreenCapture takes the desktop window's device context and copies the
 * requested rectangle into a bitmap selected into a compatible memory context. It returns the
 * result as a managed Bitmap and releases all three GDI handles in its finally block.
 * GetScreenPixelColor builds on it with a one-pixel capture. The handles sit in static fields that
 * ScreenCapture overwrites and Cleanup() reads.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace MyCtrlLib {
    public class CaptureScreen {
        private static CaptureScreen m_Instance;

        /// <summary>
        /// Creates the instance on first read. The private constructor also assigns Instance, so
        /// both paths store the same object. A null set makes the next read create a new one.
        /// </summary>
        public static CaptureScreen Instance {
            get {
                if (m_Instance == null) {
                    m_Instance = new CaptureScreen();
                }

                return CaptureScreen.m_Instance;
            }

            set { m_Instance = value; }
        }

        /// <summary>
        /// Handles from the latest ScreenCapture call, one set for the whole process, held as ints
        /// to match the imported signatures below.
        /// </summary>
        private static int hBitmap;
        private static int hdcSrc;
        private static int hdcDest;
        private static int hSrcWindow;

        private CaptureScreen() {
            CaptureScreen.Instance = this;
        }

        /// <summary>
        /// The bitmap must be selected into the memory DC before BitBlt so the copy lands in it.
        /// The source rectangle starts at (left, top) on the desktop and is written at (0, 0) of
        /// the bitmap. FromHbitmap copies the pixels into a managed Bitmap, so the finally block
        /// can delete the GDI bitmap while the returned object stays usable.
        /// </summary>
        public static System.Drawing.Bitmap ScreenCapture(int left, int top, int width, int height) {
            try {
                hSrcWindow = User32.GetDesktopWindow();
                hdcSrc = User32.GetWindowDC(hSrcWindow);
                hdcDest = GDI32.CreateCompatibleDC(hdcSrc);
                hBitmap = GDI32.CreateCompatibleBitmap(hdcSrc, width, height);
                GDI32.SelectObject(hdcDest, hBitmap);
                GDI32.BitBlt(hdcDest, 0, 0, width, height, hdcSrc, left, top, 0x40CC0020); // SRCCOPY | CAPTUREBLT
                return (System.Drawing.Bitmap)System.Drawing.Bitmap.FromHbitmap((IntPtr)hBitmap);
            } finally {
                // The memory DC is deleted before the bitmap, so the bitmap is no longer selected
                // into a live DC when DeleteObject runs. Zeroing hBitmap makes a later Cleanup()
                // skip handles already released.
                User32.ReleaseDC(hSrcWindow, hdcSrc);
                GDI32.DeleteDC(hdcDest);
                GDI32.DeleteObject(hBitmap);
                hBitmap = 0;
            }
        }

        /// <summary>
        /// Captures a 1x1 rectangle, so the bitmap's only pixel is the screen pixel. For (100, 50),
        /// BitBlt copies source point (100, 50) to destination (0, 0).
        /// </summary>
        public static System.Drawing.Color GetScreenPixelColor(int posX, int posY) {
            System.Drawing.Bitmap img = ScreenCapture(posX, posY, 1, 1);
            return img.GetPixel(0, 0);
        }

        /// <summary>
        /// Runs only while hBitmap is nonzero. ScreenCapture zeroes it in its finally, so a call
        /// after a capture has returned or thrown does nothing.
        /// </summary>
        public static void Cleanup() {
            if (hBitmap != 0) {
                Cleanup(hBitmap, hdcSrc, hdcDest, hSrcWindow);
                hBitmap = 0;
            }
        }

        public static void Cleanup(int phBitmap, int phdcSrc, int phdcDest, int phSrcWindow) {
            User32.ReleaseDC(phSrcWindow, phdcSrc);
            GDI32.DeleteDC(phdcDest);
            GDI32.DeleteObject(phBitmap);
        }

        /// <summary>
        /// Returns true only when Save completes. Any exception from reading the handle or writing
        /// the file is shown in a warning box titled with the process name and yields false. The
        /// handle is not deleted here, so the caller keeps ownership of it.
        /// </summary>
        public static bool SaveImageAs(IntPtr hBitmap, string fileName, System.Drawing.Imaging.ImageFormat imageFormat) {
            bool res = false;

            try {
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(System.Drawing.Image.FromHbitmap(hBitmap), System.Drawing.Image.FromHbitmap(hBitmap).Width, System.Drawing.Image.FromHbitmap(hBitmap).Height);
                bmp.Save(fileName, imageFormat);
                res = true;
            } catch (Exception ex) {
                Microsoft.Windows.Controls.MessageBox.Show(ex.Message, System.Diagnostics.Process.GetCurrentProcess().ProcessName, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return res;
        }

        private static class GDI32 {

            [DllImport("GDI32.dll", EntryPoint = "BitBlt")]
            public static extern bool BitBlt(
                                    int hdcDest, // handle to destination DC
                                    int nXDest,  // x-coord of destination upper-left corner
                                    int nYDest,  // y-coord of destination upper-left corner
                                    int nWidth,  // width of destination rectangle
                                    int nHeight, // height of destination rectangle
                                    int hdcSrc,  // handle to source DC
                                    int nXSrc,   // x-coordinate of source upper-left corner
                                    int nYSrc,   // y-coordinate of source upper-left corner
                                    int dwRop    // raster operation code
                                    );

            [DllImport("GDI32.dll", EntryPoint = "CreateCompatibleBitmap")]
            public static extern int CreateCompatibleBitmap(
                                    int hdc,     // handle to DC
                                    int nWidth,  // width of bitmap, in pixels
                                    int nHeight  // height of bitmap, in pixels
                                    );

            [DllImport("GDI32.dll", EntryPoint = "CreateCompatibleDC")]
            public static extern int CreateCompatibleDC(
                                    int hdc // handle to DC
                                    );

            [DllImport("GDI32.dll", EntryPoint = "DeleteDC")]
            public static extern bool DeleteDC(
                                    int hdc // handle to DC
                                    );

            [DllImport("GDI32.dll", EntryPoint = "DeleteObject")]
            public static extern bool DeleteObject(
                                    int hObject // handle to graphic object
                                    );

            [DllImport("GDI32.dll", EntryPoint = "GetDeviceCaps")]
            public static extern int GetDeviceCaps(
                                    int hdc,    // handle to DC
                                    int nIndex  // index of capability
                                    );

            [DllImport("GDI32.dll", EntryPoint = "SelectObject")]
            public static extern int SelectObject(
                                    int hdc,    // handle to DC
                                    int hgdiobj // handle to object
                                    );
        }

        private static class User32 {

            [DllImport("User32.dll", EntryPoint = "GetDesktopWindow")]
            public static extern int GetDesktopWindow();

            [DllImport("User32.dll", EntryPoint = "GetWindowDC")]
            public static extern int GetWindowDC(int hWnd);

            [DllImport("User32.dll", EntryPoint = "ReleaseDC")]
            public static extern int ReleaseDC(
                                    int hWnd, // handle to window
                                    int hDC   // handle to device context
                                    );
        }
    }
}
