// Stand-in for the Microsoft Word automation (Microsoft.Office.Interop.Word), a host program not on
// this machine. Only the members the program calls. Documents.Open checks that the file exists,
// and ExportAsFixedFormat writes an XPS or PDF of the document (one A4 page per page of a PDF
// or per page that a .docx's docProps/app.xml names, one page else, each saying the file's name;
// see HostOutputFiles), so that the import reads a real file.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Window state is only stored in this stub, and ExportAsFixedFormat writes the whole file
    /// whatever Range, From, To, Item or OpenAfterExport ask for, whereas Word honours them.
    /// </summary>
    public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1, wdWindowStateMinimize = 2 }
    public enum WdExportFormat { wdExportFormatPDF = 17, wdExportFormatXPS = 18 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0, wdExportOptimizeForOnScreen = 1 }
    public enum WdExportRange { wdExportAllDocument = 0, wdExportSelection = 1, wdExportCurrentPage = 2, wdExportFromTo = 3 }
    public enum WdExportItem { wdExportDocumentContent = 0, wdExportDocumentWithMarkup = 7 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0, wdExportCreateHeadingBookmarks = 1, wdExportCreateWordBookmarks = 2 }

    [ComImport, Guid("85B8F4B2-D952-4D42-9996-936E75CE35A6")]
    public interface Document
    {
        string FullName { get; }
        void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
            WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps,
            bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1,
            ref object FixedFormatExtClassPtr);
        void Close([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    [ComImport, Guid("B64720F5-2D90-420F-823D-7250CD32664C")]
    public interface Documents
    {
        Document Open(ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly, [Optional] ref object AddToRecentFiles,
            [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate, [Optional] ref object Revert, [Optional] ref object WritePasswordDocument,
            [Optional] ref object WritePasswordTemplate, [Optional] ref object Format, [Optional] ref object Encoding, [Optional] ref object Visible,
            [Optional] ref object OpenAndRepair, [Optional] ref object DocumentDirection, [Optional] ref object NoEncodingDialog, [Optional] ref object XMLTransform);
    }

    [ComImport, Guid("163C45E9-5BFB-4338-8A5F-9C5FA67F7635")]
    public interface _Application
    {
        Documents Documents { get; }
        WdWindowState WindowState { get; set; }
        void Quit([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    [ComImport, Guid("71214421-1FF0-494C-B337-93CDF5E06158"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application { }

    public class ApplicationClass : Application, Documents
    {
        public Documents Documents { get { return this; } }
        public WdWindowState WindowState { get; set; }

        /// <summary>
        /// Every argument but FileName is ignored in this stub, so ReadOnly, Visible and the
        /// passwords have none of the effect they have in Word.
        /// </summary>
        public Document Open(ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly, [Optional] ref object AddToRecentFiles,
            [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate, [Optional] ref object Revert, [Optional] ref object WritePasswordDocument,
            [Optional] ref object WritePasswordTemplate, [Optional] ref object Format, [Optional] ref object Encoding, [Optional] ref object Visible,
            [Optional] ref object OpenAndRepair, [Optional] ref object DocumentDirection, [Optional] ref object NoEncodingDialog, [Optional] ref object XMLTransform)
        {
            string path = Convert.ToString(FileName);
            if (!File.Exists(path))
                throw new COMException("Word could not open the file: " + path, unchecked((int)0x800A1066));
            return new DocumentClass(path);
        }

        /// <summary>
        /// Quit does nothing in this stub, whereas Word closes the application.
        /// </summary>
        public void Quit([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument) { }
    }

    internal class DocumentClass : Document
    {
        internal DocumentClass(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }

        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
            WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps,
            bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1,
            ref object FixedFormatExtClassPtr)
        {
            // A4: 210 × 297 mm.
            if (ExportFormat == WdExportFormat.wdExportFormatPDF)
                Stubs.HostOutputFiles.WritePdf(OutputFileName, FullName, 595, 842);
            else
                Stubs.HostOutputFiles.WriteXps(OutputFileName, FullName, 793.7, 1122.5);
        }

        /// <summary>
        /// Close does nothing in this stub, whereas Word closes the document and saves it or not as
        /// SaveChanges says.
        /// </summary>
        public void Close([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument) { }
    }
}
