// Stand-in for ffmpeg.exe (the FFmpeg command-line converter), a helper program that the page
// navigator writes out from its resources and runs to scale down a large image:
//     ffmpeg -i "<input>" -s <W>x<H> "<output>"
// It does only that, with the framework's imaging (System.Drawing): it reads the input image,
// scales it to W×H and writes the output in the format the output's extension names. Exit code 0
// when the output was written, 1 else.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

static class FfmpegStandIn
{
    static int Main(string[] args)
    {
        string input = null, output = null;
        int width = 0, height = 0;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "-i" && i + 1 < args.Length)
                input = args[++i];
            else if (args[i] == "-s" && i + 1 < args.Length)
            {
                string[] wh = args[++i].Split('x');
                if (wh.Length == 2) { int.TryParse(wh[0], out width); int.TryParse(wh[1], out height); }
            }
            else if (args[i] == "-y")
                continue;
            else
                output = args[i];
        }
        if (input == null || output == null || !File.Exists(input))
        {
            Console.Error.WriteLine("usage: ffmpeg -i <input> -s <W>x<H> <output>");
            return 1;
        }
        try
        {
            using (Image src = Image.FromFile(input))
            {
                if (width <= 0 || height <= 0) { width = src.Width; height = src.Height; }
                using (Bitmap dst = new Bitmap(width, height))
                {
                    using (Graphics g = Graphics.FromImage(dst))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(src, 0, 0, width, height);
                    }
                    dst.Save(output, FormatOf(output));
                }
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }

    static ImageFormat FormatOf(string path)
    {
        switch (Path.GetExtension(path).ToLowerInvariant())
        {
            case ".png": return ImageFormat.Png;
            case ".bmp": return ImageFormat.Bmp;
            case ".gif": return ImageFormat.Gif;
            case ".tif":
            case ".tiff": return ImageFormat.Tiff;
            default: return ImageFormat.Jpeg;
        }
    }
}
