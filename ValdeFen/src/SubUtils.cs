using System;
using System.Linq;
using System.Drawing;
using System.Globalization;
using System.Windows;

namespace ValdeFen
{
    class SubUtils
    {
        /// <summary>
        /// Tries the current culture without thousands separators, then en-US, then the invariant
        /// culture, and returns p when all three fail. NumberStyles.Any allows thousands
        /// separators, so the en-US try reads "1,5" as 15.
        /// </summary>
        public static double ToDouble(string strValue, double p =0)
        {
            double dbl = p;
            if (!double.TryParse(strValue, NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out dbl))
            {
                if (!double.TryParse(strValue, NumberStyles.Any,CultureInfo.GetCultureInfo("en-US") , out dbl))
                {
                    if (!double.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out dbl))
                        dbl = p;
                }
            }
            return dbl;
        }

        // 文字列を Point 型に変換する。
        public static System.Windows.Point toPoint(string strPt)
        {
            double x = 0.0;
            double y = 0.0;
            int n = strPt.IndexOf(";");
            // A ';' in the text takes precedence over ','. Input with fewer than two parts throws
            // IndexOutOfRangeException.
            if (-1 < n)
            {
                // semicolon separated values
                string[] strXY = strPt.Split(';');
                x = ToDouble(strXY[0], 0.0);
                y = ToDouble(strXY[1], 0.0);
            }
            else
            {
                string[] strXY = strPt.Split(',');
                x = ToDouble(strXY[0], 0.0);
                y = ToDouble(strXY[1], 0.0);
            }
            return new System.Windows.Point(x, y);
        }

    }
}
