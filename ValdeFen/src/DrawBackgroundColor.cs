namespace ValdeFen
{
    using System.Xml.Serialization;

    /// <summary>
    /// Background colour held as a packed 32-bit ARGB int.
    /// </summary>
    public class DrawBackgroundColor
    {
        private int backgroundColor;

        public DrawBackgroundColor(int color)
        {
            this.backgroundColor = color;
        }

        public int getBackgroundColor()
        {
            return this.backgroundColor;
        }

        public override int GetHashCode()
        {
            // Hash = 31 * (31 + type-name hash) + colour; overflow wraps silently in the default
            // unchecked context.
            int num = 1;
            num = (0x1f * num) + this.GetType().ToString().GetHashCode();
            return ((0x1f * num) + this.backgroundColor);
        }

        /// <summary>
        /// Lower-case name: this does not override object.Equals, so hashed collections will not
        /// call it.
        /// </summary>
        public bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            if (this.GetType().ToString() != obj.GetType().ToString())
            {
                return false;
            }
            DrawBackgroundColor color = (DrawBackgroundColor) obj;
            return (this.backgroundColor == color.backgroundColor);
        }

        public void setBackgroundColor(int backgroundColor)
        {
            this.backgroundColor = backgroundColor;
        }
    }
}
