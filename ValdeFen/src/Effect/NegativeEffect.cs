using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;


namespace ValdeFen.Effect
{
    /// <summary>
    /// Shader effect that inverts page colours. It loads Negative.ps from the app folder and writes
    /// it there from the embedded resource on first use.
    /// </summary>
    [Serializable]
    public class NegativeEffect : ShaderEffect
    {

        private PixelShader pixelShader;
        private static NegativeEffect m_Instance = null;

        /// <summary>
        /// Creates one shared effect lazily. The setter can replace it or set it to null, and the
        /// next get then builds a new one.
        /// </summary>
        public static NegativeEffect Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new NegativeEffect();
                }

                return m_Instance;
            }
            set
            {
                m_Instance = value;
            }
        }

        /// <summary>
        /// Private, so instances are only obtained through Instance.
        /// </summary>
        private NegativeEffect()
        {

            string filename = App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect" + Utils.SEPA + "Negative.ps";


            // The file is written only when it is absent, so an existing Negative.ps is reused as
            // is, even if the embedded resource differs.
            if (!File.Exists(filename))
            {
                // The folder must exist first, or FileMode.Create below throws
                // DirectoryNotFoundException.
                if (!Directory.Exists(App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect" + Utils.SEPA))
                {
                    Directory.CreateDirectory(App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect" + Utils.SEPA);
                }

                using (System.IO.Stream stream = new System.IO.MemoryStream(ValdeFen.Properties.Resources.Negative))
                {
                    if (stream != null)
                    {
                        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);
                        FileStream fs = new FileStream(App.DIR_PUBLIC_APP_CERTIFICATION + Utils.SEPA + "Effect" + Utils.SEPA + "Negative.ps", FileMode.Create);
                        System.IO.BinaryWriter w = new System.IO.BinaryWriter(fs);

                        // The buffer holds the whole resource, and a MemoryStream returns all
                        // remaining bytes in one Read.
                        byte[] data = new byte[stream.Length];
                        stream.Read(data, 0, data.Length);

                        w.Write(data);

                        r.Close();
                        w.Close();
                        stream.Close();
                    }
                }
            }

            // WPF needs an absolute Uri for a shader file. A relative filename makes this
            // constructor throw UriFormatException.
            Uri url = new Uri(filename, UriKind.Absolute);
            pixelShader = new PixelShader { UriSource = url };

            this.PixelShader = pixelShader;

            // Property callbacks only fire on change, so the default values are pushed to the
            // shader here once.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(FilterColorProperty);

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


        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(NegativeEffect), 0);


        /// <summary>
        /// Defaults to opaque white and is sent to shader constant register c0.
        /// </summary>
        public static readonly DependencyProperty FilterColorProperty = DependencyProperty.Register("FilterColor", typeof(Color), typeof(NegativeEffect), new UIPropertyMetadata(Color.FromArgb(255, 255, 255, 255), PixelShaderConstantCallback(0)));



    }
}
