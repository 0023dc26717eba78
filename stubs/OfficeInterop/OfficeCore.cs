// Stand-in for the Office shared type library (office.dll, namespace Microsoft.Office.Core), part of
// the Microsoft Office automation (a host program, not on this machine). Only the members the
// program calls: MsoTriState and the COM add-in list (none is installed with the stand-in).
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }

    public interface COMAddIn
    {
        bool Connect { get; set; }
        string Description { get; set; }
        string Guid { get; }
    }

    public interface COMAddIns : IEnumerable
    {
    }

    internal class COMAddInList : COMAddIns
    {
        readonly List<COMAddIn> items = new List<COMAddIn>();

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
