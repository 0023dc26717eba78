namespace ValdeFen
{
    /// <summary>
    /// The handles ResizeRotateAdornerMathTool lays over a math tool (ruler, protractor, set
    /// square): the same resize and rotate thumbs as a designer item's.
    /// </summary>
    public class ResizeRotateChromeMathTool : ValdeFen.Adorners.ResizeRotateChrome
    {
    }
}
