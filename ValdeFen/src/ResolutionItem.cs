namespace ValdeFen
{
    /// <summary>
    /// A web camera resolution of the settings' list (RegiHelperSrc.ResolutionList), e.g.
    /// "640x480". It equals its text, so the list can be asked whether it holds a stored value.
    /// </summary>
    public class ResolutionItem
    {
        public string Value { get; set; }

        public ResolutionItem(string value)
        {
            Value = value;
        }

        public override bool Equals(object obj)
        {
            if (obj is ResolutionItem)
                return Value == ((ResolutionItem)obj).Value;
            if (obj is string)
                return Value == (string)obj;
            return false;
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
