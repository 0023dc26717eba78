using System.Windows.Controls;

namespace Sample4.CustomTypeEditors.MyEditors
{
	/// <summary>
	/// Custom editor for System.Windows.Thickness
	/// </summary>
	public class ThicknessPropertyValueEditor : WpfPropertyGrid.PropertyValueEditor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ThicknessPropertyValueEditor()
		{
		}
	}
}
