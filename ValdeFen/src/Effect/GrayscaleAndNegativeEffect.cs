using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;


namespace ValdeFen.Effect
{
    /// <summary>
    /// Shader effect combining grayscale and colour inversion, loaded from
    /// GrayscaleAndNegative2.ps. That file is written from the embedded resource the first time.
    /// </summary>
    [Serializable]
    public class GrayscaleAndNegativeEffect : ShaderEffect
    {

        private PixelShader pixelShader;
        private static GrayscaleAndNegativeEffect m_Instance = null;

        public static GrayscaleAndNegativeEffect Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new GrayscaleAndNegativeEffect();
                }

                return m_Instance;
            }
            set
            {
                m_Instance = value;
            }
        }

        /// <summary>
        /// Unlike NegativeEffect, this constructor is public, so separate instances can exist
        /// alongside Instance.
        /// </summary>
        public GrayscaleAndNegativeEffect()
        {

            string filename = App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect" + Utils.SEPA + "GrayscaleAndNegative2.ps";

            // An existing file is reused without being compared to the embedded resource.
            if (!File.Exists(filename))
            {
                // The directory is created before FileMode.Create opens the file inside it.
                if (!Directory.Exists(App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect" + Utils.SEPA))
                {
                    Directory.CreateDirectory(App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect" + Utils.SEPA);
                }

                using (System.IO.Stream stream = new System.IO.MemoryStream(ValdeFen.Properties.Resources.GrayscaleAndNegative2))
                {
                    if (stream != null)
                    {
                        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);
                        FileStream fs = new FileStream(App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect" + Utils.SEPA + "GrayscaleAndNegative2.ps", FileMode.Create);
                        System.IO.BinaryWriter w = new System.IO.BinaryWriter(fs);

                        byte[] data = new byte[stream.Length];
                        // A MemoryStream fills the whole buffer in this one call.
                        stream.Read(data, 0, data.Length);

                        w.Write(data);

                        r.Close();
                        w.Close();
                        stream.Close();
                    }
                }

            }

            Uri url = new Uri(filename, UriKind.Absolute);
            pixelShader = new PixelShader { UriSource = url };

            this.PixelShader = pixelShader;

            UpdateShaderValue(InputProperty);


            // Sends the default DesaturationFactor (0.0) to the shader, because the callback only
            // runs when the value changes.
            UpdateShaderValue(DesaturationFactorProperty);

        }

        // solid or image
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        public Color FilterColor
        {
            get
            {
                Color w = (Color)GetValue(FilterColorProperty);
                return w;
            }
            set { SetValue(FilterColorProperty, value); }
        }

        public double DesaturationFactor
        {
            get { return (double)GetValue(DesaturationFactorProperty); }
            set { SetValue(DesaturationFactorProperty, value); }
        }

        /// <summary>
        /// Keeps DesaturationFactor within -1.0 to 2.0. An out-of-range value is dropped and the
        /// current value is kept, so setting 3.0 while at 0.5 leaves 0.5. NaN fails both
        /// comparisons and is accepted.
        /// </summary>
        private static Object CoerceDesaturationFactor(DependencyObject d, Object value)
        {
            GrayscaleAndNegativeEffect effect = (GrayscaleAndNegativeEffect)d;
            double newValue = (double)value;
            if (newValue < -1.0 || newValue > 2.0)
            {
                return effect.DesaturationFactor;
            }

            return newValue;
        }

        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(GrayscaleAndNegativeEffect), 0);

        public static readonly DependencyProperty FilterColorProperty = DependencyProperty.Register("FilterColor", typeof(Color), typeof(GrayscaleAndNegativeEffect), new UIPropertyMetadata(Color.FromArgb(255, 255, 255, 255), PixelShaderConstantCallback(1)));

        /// <summary>
        /// The default 0.0 lies inside the coerced range.
        /// </summary>
        public static readonly DependencyProperty DesaturationFactorProperty = DependencyProperty.Register("DesaturationFactor", typeof(double), typeof(GrayscaleAndNegativeEffect),
            new UIPropertyMetadata(0.0, ShaderEffect.PixelShaderConstantCallback(0), new CoerceValueCallback(CoerceDesaturationFactor)));

    }
}
