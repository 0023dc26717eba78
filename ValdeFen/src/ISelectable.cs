namespace ValdeFen
{
    /// <summary>
    /// A canvas child that the rubber band (RubberbandAdorner) can select.
    /// </summary>
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
