// Stand-in for the Microsoft Excel automation (Microsoft.Office.Interop.Excel), a host program not
// on this machine. Only the members the program calls. Workbooks.Open checks that the file exists,
// and Workbook.ExportAsFixedFormat writes an XPS or PDF of the workbook (one A4 landscape page per
// sheet of a .xlsx, one page else, each saying the file's name; see HostOutputFiles), so that the
// import reads a real file.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Imitates Excel automation: Open gives a workbook for any existing file and throws a
    /// COMException otherwise, and export writes a PDF or XPS of A4 landscape pages that only name
    /// the file.
    /// </summary>
    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }
    public enum XlFixedFormatQuality { xlQualityStandard = 0, xlQualityMinimum = 1 }

    [ComImport, Guid("47386EB9-7979-4C95-AC2B-3404279696DA")]
    public interface Workbook
    {
        string FullName { get; }
        void ExportAsFixedFormat(XlFixedFormatType Type, [Optional] object Filename, [Optional] object Quality, [Optional] object IncludeDocProperties,
            [Optional] object IgnorePrintAreas, [Optional] object From, [Optional] object To, [Optional] object OpenAfterPublish, [Optional] object FixedFormatExtClassPtr);
        void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook);
    }

    [ComImport, Guid("366C6834-FC81-461D-8386-074E22E8B9E2")]
    public interface Workbooks
    {
        Workbook Open(string Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly, [Optional] object Format, [Optional] object Password,
            [Optional] object WriteResPassword, [Optional] object IgnoreReadOnlyRecommended, [Optional] object Origin, [Optional] object Delimiter,
            [Optional] object Editable, [Optional] object Notify, [Optional] object Converter, [Optional] object AddToMru, [Optional] object Local,
            [Optional] object CorruptLoad);
    }

    [ComImport, Guid("F699CBA8-CA81-4E72-99D0-26EFD3FCD7FF")]
    public interface _Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    [ComImport, Guid("434E1570-DCC0-40D4-8C99-03F6925AA489"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application { }

    public class ApplicationClass : Application, Workbooks
    {
        public Workbooks Workbooks { get { return this; } }

        public Workbook Open(string Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly, [Optional] object Format, [Optional] object Password,
            [Optional] object WriteResPassword, [Optional] object IgnoreReadOnlyRecommended, [Optional] object Origin, [Optional] object Delimiter,
            [Optional] object Editable, [Optional] object Notify, [Optional] object Converter, [Optional] object AddToMru, [Optional] object Local,
            [Optional] object CorruptLoad)
        {
            if (!File.Exists(Filename))
                throw new COMException("Excel could not open the file: " + Filename, unchecked((int)0x800A03EC));
            return new WorkbookClass(Filename);
        }

        /// <summary>
        /// Does nothing in this stub, unlike Excel, where Quit closes the application.
        /// </summary>
        public void Quit() { }
    }

    internal class WorkbookClass : Workbook
    {
        internal WorkbookClass(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }

        /// <summary>
        /// Ignores Quality, From, To and the other options, unlike Excel, which honours them; every
        /// page is written.
        /// </summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, [Optional] object Filename, [Optional] object Quality, [Optional] object IncludeDocProperties,
            [Optional] object IgnorePrintAreas, [Optional] object From, [Optional] object To, [Optional] object OpenAfterPublish, [Optional] object FixedFormatExtClassPtr)
        {
            string path = Convert.ToString(Filename);
            // A4 landscape.
            if (Type == XlFixedFormatType.xlTypePDF)
                Stubs.HostOutputFiles.WritePdf(path, FullName, 842, 595);
            else
                Stubs.HostOutputFiles.WriteXps(path, FullName, 1122.5, 793.7);
        }

        public void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook) { }
    }
}
