using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace ValdeFen.Adorners
{
    /// <summary>
    /// Hosts a single ResizeRotateChrome over the adorned item. The chrome reaches the item through
    /// its DataContext.
    /// </summary>
    class ResizeRotateAdorner : Adorner
    {
        VisualCollection visuals;
        ResizeRotateChrome chrome;

        protected override int VisualChildrenCount
        {
            get
            {
                return visuals.Count;
            }
        }

        public ResizeRotateAdorner(FrameworkElement designerItem) : base(designerItem)
        {
            SnapsToDevicePixels = true;

            chrome = new ResizeRotateChrome();
            chrome.DataContext = designerItem;

            // The chrome must live in a VisualCollection owned by the adorner and be exposed
            // through the visual-child overrides, or it is neither rendered nor hit-tested.
            visuals = new VisualCollection(this);
            visuals.Add(chrome);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // The chrome fills the full arranged bounds of the adorned item.
            chrome.Arrange(new Rect(arrangeBounds));

            return arrangeBounds;
        }


        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }

    }
}
