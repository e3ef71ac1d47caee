namespace MultiDiePlugin.Common
{
    /// <summary>
    /// A single die of a multi-die control, as the host sees it
    /// </summary>
    public interface IDieUnit
    {
        string ColorKey { get; set; }

        string Description { get; set; }

        /// <summary>
        /// Typed as object, so it accepts any value, not only text.
        /// </summary>
        object ToolTip { get; set; }
    }

    public delegate void DieDescriptionChangedHandler(string newText, IDieUnit dieUnit);
}
