/*
 * Turns the current product mode from RegiHelperSrc into a fixed name string by checking six known
 * modes in turn.
 */
using System;



namespace ValdeFen
{
    internal class AppComType
    {
        /// <summary>
        /// Compares RegiHelperSrc.ProductMode with each enum member in sequence and returns the
        /// matching literal, so Pen2016 gives "Pen2016".
        /// </summary>
        public static string ComTypeName()
        {

            if (RegiHelperSrc.ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.Pen2013)
            {
                return "Pen2013";
            }
            else if (RegiHelperSrc.ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.PenLite)
            {
                return "PenLite";
            }
            else if (RegiHelperSrc.ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.Pen2016)
            {
                return "Pen2016";
            }
            else if (RegiHelperSrc.ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.Powerclass)
            {
                return "Powerclass";
            }
            else if (RegiHelperSrc.ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.Pen2017)
            {
                return "Pen2017";
            } else if (RegiHelperSrc.ProductMode == PenTouchCommon.RegHelperCom.enumProductMode.Pen2018)
            {
                return "Pen2018";
            }

             // Any mode other than the six listed reaches this throw, so each new product mode
             // needs its own branch here.
             throw new NotImplementedException("ComTypeName Error");
        }
    }
}
