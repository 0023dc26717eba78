// Stand-in for FolderBrowserDialogEx (namespace SomeTools.Utils), an extended Windows Forms folder
// picker that no package registry serves. Only the members the program calls; it hands on to the
// framework's FolderBrowserDialog.
using System.Windows.Forms;

namespace SomeTools.Utils
{
    public class FolderBrowserDialogEx
    {
        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath ?? "";
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                    SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}
