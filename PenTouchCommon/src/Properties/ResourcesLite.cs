/*
 * Answers resource lookups for logo images by key: ResourceManager is a BlankLogoManager whose
 * GetObject, with or without a culture, checks the name against Keys and returns a new 120×40
 * bitmap for a listed key and null for any other. The culture plays no part in the answer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace PenTouchCommon.Properties
{
    /// <summary>
    /// The logo images of the menus and palettes, by key. The images themselves are not in the
    /// tree: each key gives a blank (transparent) placeholder of the logo's size.
    /// </summary>
    internal static class ResourcesLite
    {
        private static readonly string[] Keys =
        {
            "MiraclePenLite", "logoLiteFreeBoard", "logo2016PowerPen2016", "logoA01PowerClass", "logoLiteeasyTOUCH",
            "logoClPowerPen2017", "logoClEJPenPlus", "logoClProspacePen", "logoA01PowerOffice", "logoCLPowerConferencePen",
            "logoCLWalnutChalk", "logoCLTouchWing", "logoCLGoTouchPlus", "logoCLAnyPen", "logoCLBlueCanvas", "logoClAFOPen",
            "logoA03PowerOfficePen2", "WritingSW",
            "logo2013PaletteMiraclePen", "logoA01PalettePowerClass", "logoClPalettePowerPen2017", "logoClPaletteEJPenPlus",
            "logoedgePaletteC2CBoard", "logoClPaletteProspacePen", "logoA01PalettePowerOffice", "logoCLPalettePowerConferencePen",
            "logoCLPaletteWalnutChalk", "logoCLPaletteTouchWing", "logoCLPaletteGoTouchPlus", "logoCLPaletteAnyPen",
            "logoCLPaletteBlueCanvas", "logoClPaletteAFOPen", "logoA03PalettePowerOfficePen2", "logoA03Palettee_Writing",
            "logoA03PalettePowerIWB",
        };

        internal static ResourceManager ResourceManager { get; } = new BlankLogoManager();

        private class BlankLogoManager : ResourceManager
        {
            /// <summary>
            /// Filled from Keys when the manager is made, so each lookup is a hash check with the
            /// default, case-sensitive string comparison.
            /// </summary>
            private readonly HashSet<string> keys = new HashSet<string>(Keys);

            public override object GetObject(string name) { return GetObject(name, null); }

            public override object GetObject(string name, CultureInfo culture)
            {
                // Each call makes a fresh Bitmap, so callers never share one image; a null or
                // unlisted name gives null.
                return keys.Contains(name) ? new Bitmap(120, 40) : null;
            }
        }
    }
}
