using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace ValdeFen.Effect
{
    /// <summary>
    /// Shader effect that turns a picture into grey tones (alpha kept): the print of a page in
    /// black and white uses it for pictures that are not dark (PowerInkWindow.dsGrayScaleEffect0),
    /// the grayscale filter with DesaturationFactor at the settings' level (0 to 1 lightens the
    /// grey toward white, below 0 darkens it, as in GrayscaleAndNegativeEffect).
    /// </summary>
    public class GrayscaleEffect : ShaderEffect
    {
        public GrayscaleEffect()
        {
            PixelShader pixelShader = new PixelShader();
            pixelShader.SetStreamSource(new System.IO.MemoryStream(ValdeFen.Properties.Resources.Grayscale));
            this.PixelShader = pixelShader;
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(DesaturationFactorProperty);
        }

        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        public double DesaturationFactor
        {
            get { return (double)GetValue(DesaturationFactorProperty); }
            set { SetValue(DesaturationFactorProperty, value); }
        }

        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(GrayscaleEffect), 0);

        public static readonly DependencyProperty DesaturationFactorProperty = DependencyProperty.Register("DesaturationFactor", typeof(double), typeof(GrayscaleEffect),
            new UIPropertyMetadata(0.0, PixelShaderConstantCallback(0)));
    }
}
