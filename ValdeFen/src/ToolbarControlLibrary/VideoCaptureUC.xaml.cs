/*
 * Subclasses DocumentViewer without adding state; its constructor and PrepareToSave run no
 * statements.
 */
using System.Windows;
using System.Windows.Controls;

using System.Security.Permissions;

namespace ToolbarControlLibrary
{
    class VideoCapureUC : DocumentViewer
    {
        internal void PrepareToSave() {
        }


        public VideoCapureUC()
        {
        }
    }
}
