using System;
using System.Windows;

namespace ValdeFen
{
    /// <summary>
    /// Proxy for a movie (MediaElement): the common properties of DrawingItemProxy (place and size, rotation centre,
    /// opacity).
    /// </summary>
    public class MediaItemProxy : DrawingItemProxy
    {
        public MediaItemProxy(FrameworkElement comp)
        {
            if (comp == null)
                throw new ArgumentNullException("component");
            this.component = comp;
        }
    }

    /// <summary>
    /// Proxy for an image: the common properties of DrawingItemProxy (place and size, rotation centre,
    /// opacity).
    /// </summary>
    public class ImageItemProxy : DrawingItemProxy
    {
        public ImageItemProxy(FrameworkElement comp)
        {
            if (comp == null)
                throw new ArgumentNullException("component");
            this.component = comp;
        }
    }

    /// <summary>
    /// Proxy for a web page: the common properties of DrawingItemProxy (place and size, rotation centre,
    /// opacity).
    /// </summary>
    public class WebBrowserItemProxy : DrawingItemProxy
    {
        public WebBrowserItemProxy(FrameworkElement comp)
        {
            if (comp == null)
                throw new ArgumentNullException("component");
            this.component = comp;
        }
    }

    /// <summary>
    /// Proxy for a Flash movie: the common properties of DrawingItemProxy (place and size, rotation centre,
    /// opacity).
    /// </summary>
    public class FlashItemProxy : DrawingItemProxy
    {
        public FlashItemProxy(FrameworkElement comp)
        {
            if (comp == null)
                throw new ArgumentNullException("component");
            this.component = comp;
        }
    }

    /// <summary>
    /// Proxy for a PowerPoint slide: the common properties of DrawingItemProxy (place and size, rotation centre,
    /// opacity).
    /// </summary>
    public class PptItemProxy : DrawingItemProxy
    {
        public PptItemProxy(FrameworkElement comp)
        {
            if (comp == null)
                throw new ArgumentNullException("component");
            this.component = comp;
        }
    }

    /// <summary>
    /// Proxy for a XAML drawing: the common properties of DrawingItemProxy (place and size, rotation centre,
    /// opacity).
    /// </summary>
    public class XamlItemProxy : DrawingItemProxy
    {
        public XamlItemProxy(FrameworkElement comp)
        {
            if (comp == null)
                throw new ArgumentNullException("component");
            this.component = comp;
        }
    }
}
