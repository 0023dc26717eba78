// Stand-in for the Microsoft PowerPoint automation (Microsoft.Office.Interop.PowerPoint), a host
// program not on this machine. Only the members the program calls. Presentations.Open checks that
// the file exists, and ExportAsFixedFormat writes an XPS or PDF of the presentation's slides (one
// 16:9 page per slide of a .pptx, one page else, each saying the file's name; see
// HostOutputFiles), so that the import reads a real file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Window state and visibility are only stored in this stub, and ExportAsFixedFormat ignores
    /// every option but the path and the format, whereas PowerPoint moves its window and honours
    /// intent, output type and print range.
    /// </summary>
    public enum PpWindowState { ppWindowNormal = 1, ppWindowMinimized = 2, ppWindowMaximized = 3 }
    public enum PpFixedFormatType { ppFixedFormatTypeXPS = 1, ppFixedFormatTypePDF = 2 }
    public enum PpFixedFormatIntent { ppFixedFormatIntentScreen = 1, ppFixedFormatIntentPrint = 2 }
    public enum PpPrintHandoutOrder { ppPrintHandoutVerticalFirst = 1, ppPrintHandoutHorizontalFirst = 2 }
    public enum PpPrintOutputType { ppPrintOutputSlides = 1, ppPrintOutputTwoSlideHandouts = 2, ppPrintOutputThreeSlideHandouts = 3, ppPrintOutputSixSlideHandouts = 4, ppPrintOutputNotesPages = 5, ppPrintOutputOutline = 6, ppPrintOutputBuildSlides = 7, ppPrintOutputFourSlideHandouts = 8, ppPrintOutputNineSlideHandouts = 9, ppPrintOutputOneSlideHandouts = 10 }
    public enum PpPrintRangeType { ppPrintAll = 1, ppPrintSelection = 2, ppPrintCurrent = 3, ppPrintSlideRange = 4, ppPrintNamedSlideShow = 5 }

    public interface PrintRange { int Start { get; } int End { get; } }

    public interface DocumentWindows { int Count { get; } }

    public interface Presentation
    {
        string FullName { get; }
        void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent = PpFixedFormatIntent.ppFixedFormatIntentScreen,
            MsoTriState FrameSlides = MsoTriState.msoFalse, PpPrintHandoutOrder HandoutOrder = PpPrintHandoutOrder.ppPrintHandoutVerticalFirst,
            PpPrintOutputType OutputType = PpPrintOutputType.ppPrintOutputSlides, MsoTriState PrintHiddenSlides = MsoTriState.msoFalse,
            PrintRange PrintRange = null, PpPrintRangeType RangeType = PpPrintRangeType.ppPrintAll, string SlideShowName = "",
            bool IncludeDocProperties = false, bool KeepIRMSettings = true, bool DocStructureTags = true, bool BitmapMissingFonts = true,
            bool UseISO19005_1 = false, object ExternalExporter = null);
        void Close();
    }

    public interface Presentations
    {
        Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue);
    }

    public interface Application
    {
        Presentations Presentations { get; }
        PpWindowState WindowState { get; set; }
        MsoTriState Visible { get; set; }
        COMAddIns COMAddIns { get; }
        DocumentWindows Windows { get; }
        void Quit();
    }

    public class ApplicationClass : Application, Presentations, DocumentWindows
    {
        readonly List<Presentation> open = new List<Presentation>();
        readonly COMAddIns addIns = new COMAddInList();

        public Presentations Presentations { get { return this; } }
        public PpWindowState WindowState { get; set; }
        public MsoTriState Visible { get; set; }
        public COMAddIns COMAddIns { get { return addIns; } }
        // Presentations opened WithWindow count as windows until they are closed.
        public DocumentWindows Windows { get { return this; } }
        int DocumentWindows.Count { get { return open.Count; } }

        /// <summary>
        /// ReadOnly and Untitled are ignored in this stub, whereas PowerPoint opens the file
        /// read-only or as an untitled copy when they are msoTrue.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            if (!File.Exists(FileName))
                throw new COMException("PowerPoint could not open the file: " + FileName, unchecked((int)0x80004005));
            PresentationClass p = new PresentationClass(this, FileName);
            if (WithWindow == MsoTriState.msoTrue)
                open.Add(p);
            return p;
        }

        /// <summary>
        /// Quit only forgets the open windows in this stub, whereas PowerPoint closes the
        /// application and its presentations.
        /// </summary>
        public void Quit() { open.Clear(); }

        internal void Closed(Presentation p) { open.Remove(p); }
    }

    internal class PresentationClass : Presentation
    {
        readonly ApplicationClass app;

        internal PresentationClass(ApplicationClass app, string fullName)
        {
            this.app = app;
            FullName = fullName;
        }

        public string FullName { get; private set; }

        public void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent = PpFixedFormatIntent.ppFixedFormatIntentScreen,
            MsoTriState FrameSlides = MsoTriState.msoFalse, PpPrintHandoutOrder HandoutOrder = PpPrintHandoutOrder.ppPrintHandoutVerticalFirst,
            PpPrintOutputType OutputType = PpPrintOutputType.ppPrintOutputSlides, MsoTriState PrintHiddenSlides = MsoTriState.msoFalse,
            PrintRange PrintRange = null, PpPrintRangeType RangeType = PpPrintRangeType.ppPrintAll, string SlideShowName = "",
            bool IncludeDocProperties = false, bool KeepIRMSettings = true, bool DocStructureTags = true, bool BitmapMissingFonts = true,
            bool UseISO19005_1 = false, object ExternalExporter = null)
        {
            // A 16:9 slide of 13.33 × 7.5 inches.
            if (FixedFormatType == PpFixedFormatType.ppFixedFormatTypePDF)
                Stubs.HostOutputFiles.WritePdf(Path, FullName, 960, 540);
            else
                Stubs.HostOutputFiles.WriteXps(Path, FullName, 1280, 720);
        }

        public void Close() { app.Closed(this); }
    }
}
