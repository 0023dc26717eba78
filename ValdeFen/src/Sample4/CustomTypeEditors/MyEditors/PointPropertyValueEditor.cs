using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using WpfPropertyGrid;

namespace Sample4.CustomTypeEditors.MyEditors
{
    /// <summary>
    /// Has no members of its own; all behaviour comes from PropertyValueEditor.
    /// </summary>
    public class PointPropertyValueEditor : PropertyValueEditor
    {
        public PointPropertyValueEditor()
            : base()
        {
        }
    }
}
