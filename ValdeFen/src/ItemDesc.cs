using System.Windows;

namespace ValdeFen
{
    /// <summary>
    /// What a canvas child is, kept in its Tag: the kind of content (the property grid picks its
    /// proxy by it, the pages tell background images by it) and the file it came from. It is saved
    /// with the page (XamlWriter writes ContentType and FilePath; the element is not written).
    /// </summary>
    public class ItemDesc
    {
        public enum CONTENT_TYPE
        {
            LABEL, TEXTBOX, TEXTBLOCK, SHAPE, MOVIE, IMAGE, WEB, FLASH, PPT, XAML, BACKGROUND,
            /// <summary>An image from the contents library: an image like any other.</summary>
            CT_IMAGE = IMAGE,
        }

        public ItemDesc()
        {
        }

        public ItemDesc(CONTENT_TYPE contentType, FrameworkElement element, string filePath)
        {
            ContentType = contentType;
            Element = element;
            FilePath = filePath;
        }

        public CONTENT_TYPE ContentType { get; set; }

        public string FilePath { get; set; }

        /// <summary>The element this describes (read-only, so not saved with the page).</summary>
        public FrameworkElement Element { get; private set; }
    }
}
