namespace IMLibrary.Controls.Toolbox.Enum
{
    /// <summary>Presence shown over an item's image.</summary>
    public enum Status
    {
        Online,
        Away,
        Busy,
        Invisible
    }
}
