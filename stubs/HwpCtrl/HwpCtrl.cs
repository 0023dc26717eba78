// Stand-in for the Hancom HWP control (the HwpCtrl ActiveX: its type library HWPCONTROLLib and the
// Windows Forms wrapper AxHWPCONTROLLib.AxHwpCtrl), a host program not on this machine. Only the
// members the program calls. Open checks that the file exists; the action "PrintToImage" writes
// the document's pages as images (the first to the parameter set's FileName, the others beside
// it), each saying the file's name (see HostOutputFiles): the stand-in cannot read .hwp itself.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

namespace HWPCONTROLLib
{
    public interface DHwpParameterSet
    {
        object Item(string itemID);
        void SetItem(string itemID, object Value);
    }

    public interface DHwpAction
    {
        string ActID { get; }
        object CreateSet();
        int GetDefault(object ParameterSet);
        bool Execute(object ParameterSet);
    }

    internal class HwpParameterSet : DHwpParameterSet
    {
        readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public object Item(string itemID)
        {
            object v;
            return items.TryGetValue(itemID, out v) ? v : null;
        }

        public void SetItem(string itemID, object Value) { items[itemID] = Value; }
    }

    internal class HwpAction : DHwpAction
    {
        readonly Func<string> document;

        internal HwpAction(string actID, Func<string> document)
        {
            ActID = actID;
            this.document = document;
        }

        public string ActID { get; private set; }

        public object CreateSet() { return new HwpParameterSet(); }

        public int GetDefault(object ParameterSet)
        {
            DHwpParameterSet set = (DHwpParameterSet)ParameterSet;
            if (ActID == "PrintToImage")
            {
                set.SetItem("Format", "BMP");
                set.SetItem("FileName", "");
            }
            return 1;
        }

        public bool Execute(object ParameterSet)
        {
            DHwpParameterSet set = (DHwpParameterSet)ParameterSet;
            string doc = document();
            if (ActID != "PrintToImage" || doc == null)
                return false;
            string fileName = Convert.ToString(set.Item("FileName"));
            string format = Convert.ToString(set.Item("Format")).ToUpperInvariant();
            ImageFormat imageFormat = format == "JPG" || format == "JPEG" ? ImageFormat.Jpeg
                : format == "PNG" ? ImageFormat.Png : format == "GIF" ? ImageFormat.Gif : ImageFormat.Bmp;
            if (string.IsNullOrEmpty(fileName))
                return false;
            // An A4 page at 96 dpi.
            int count = Stubs.HostOutputFiles.CountPages(doc);
            string dir = Path.GetDirectoryName(fileName);
            string name = Path.GetFileNameWithoutExtension(fileName);
            for (int i = 1; i <= count; i++)
            {
                string path = i == 1 ? fileName : Path.Combine(dir, name + "_" + i + Path.GetExtension(fileName));
                Stubs.HostOutputFiles.WritePageImage(path, Path.GetFileName(doc) + "\n" + i + " / " + count, 794, 1123, imageFormat);
            }
            return true;
        }
    }
}

namespace AxHWPCONTROLLib
{
    /// <summary>The control as the form hosts it.</summary>
    public class AxHwpCtrl : System.Windows.Forms.Control
    {
        /// <summary>The document opened last (null before Open).</summary>
        public string Path { get; private set; }

        public bool RegisterModule(string ModuleType, object ModuleData)
        {
            return true;
        }

        public bool Open(string filename, string Format = "", string arg = "")
        {
            if (!File.Exists(filename))
                return false;
            Path = filename;
            return true;
        }

        public object CreateAction(string actidstr)
        {
            return new HWPCONTROLLib.HwpAction(actidstr, () => Path);
        }
    }
}
