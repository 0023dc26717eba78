using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Documents;

namespace ValdeFen
{
    /// <summary>
    /// Adorner for the DesignerItem.
    /// Has an thumb on each corner, and one on top, for resizing and rotating.
    /// Uses ResizeRotateChromeMathTool to position the thumbs.
    /// </summary>
    public class ResizeRotateAdornerMathTool : Adorner
    {
        private VisualCollection visuals;            // to store the visual child (i.e. the ResizeRotateChromeMathTool)
        private ResizeRotateChromeMathTool chrome;   // the ResizeRotateChromeMathTool

        /// <summary>
        /// Always 1, since the collection only ever holds the chrome.
        /// </summary>
        protected override int VisualChildrenCount { get { return visuals.Count; } }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="designerItem">the DesignerItem to attach to</param>
        public ResizeRotateAdornerMathTool(ContentControl designerItem) : base(designerItem)
        {
            // Keeps the thumb edges aligned to whole device pixels.
            this.SnapsToDevicePixels = true;

            // The chrome gets the adorned item as DataContext, so its bindings resolve against
            // that item.
            chrome = new ResizeRotateChromeMathTool();
            chrome.DataContext = designerItem;
            // Creating the VisualCollection with this adorner as parent makes the chrome a visual
            // child. Together with VisualChildrenCount and GetVisualChild, that lets it render and
            // take hit tests.
            visuals = new VisualCollection(this);
            visuals.Add(chrome);
        }

        /// <summary>
        /// Position the ResizeRotateChromeMathTool
        /// </summary>
        /// <param name="arrangeBounds">the final size that was decided by the parent Panel for the child elements that it contains</param>
        /// <returns>the actual size that is used after the element is arranged in layout</returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // The chrome covers the whole adorned area, so its thumbs follow the item's size.
            chrome.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        // Return the visual child 
        protected override Visual GetVisualChild(int index)
        {
            // Only index 0 exists.
            return visuals[index];
        }


    }

}
