using System;
using System.Globalization;
using Microsoft.Win32;

namespace ValdeFen
{
    /// <summary>
    /// The eraser-strength setting, kept apart from RegiHelperSrc under the same registry key
    /// (HKEY_CURRENT_USER\strKey). RegiHelperSrc's RealEraserSizeRatio properties pass through here.
    /// </summary>
    public class RegiHelperCtrl
    {
        public static readonly RegiHelperCtrl Instance = new RegiHelperCtrl();

        private static string strKey = "";
        private double? m_RealEraserSizeRatio;

        public static void setStrkey(string v)
        {
            strKey = v;
        }

        /// <summary>The eraser's size ratio; 1.0 when none is stored.</summary>
        public double RealEraserSizeRatio
        {
            get
            {
                if (m_RealEraserSizeRatio == null)
                {
                    RegistryKey rk = Registry.CurrentUser.CreateSubKey(strKey);
                    double v;
                    m_RealEraserSizeRatio = double.TryParse(rk.GetValue("RealEraserSizeRatio", "1.0").ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 1.0;
                }
                return (double)m_RealEraserSizeRatio;
            }
            set
            {
                m_RealEraserSizeRatio = value;
                Registry.CurrentUser.CreateSubKey(strKey).SetValue("RealEraserSizeRatio", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>The ratio as a whole percentage, e.g. "80%".</summary>
        public string RealEraserSizeRatioPro
        {
            get { return Math.Round(RealEraserSizeRatio * 100) + "%"; }
        }
    }
}
