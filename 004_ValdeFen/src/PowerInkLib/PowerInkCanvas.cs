using System.Windows.Controls;

namespace PowerInkLib
{
    /// <summary>The board's writing surface: an InkCanvas with the program's editing helpers.</summary>
    public class PowerInkCanvas : InkCanvas
    {
    }
}
