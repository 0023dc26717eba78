using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace ValdeFen.Effect
{
    /// <summary>
    /// Shader effect that turns a picture into grey tones (alpha kept): the print of a page in
    /// black and white uses it for pictures that are not dark (PowerInkWindow.dsGrayScaleEffect0).
    /// </summary>
    public class GrayscaleEffect : ShaderEffect
    {
        public GrayscaleEffect()
        {
            PixelShader pixelShader = new PixelShader();
            pixelShader.SetStreamSource(new System.IO.MemoryStream(ValdeFen.Properties.Resources.Grayscale));
            this.PixelShader = pixelShader;
            UpdateShaderValue(InputProperty);
        }

        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(GrayscaleEffect), 0);
    }
}
