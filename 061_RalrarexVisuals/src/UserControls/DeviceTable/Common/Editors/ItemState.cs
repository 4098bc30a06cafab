namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors
{
    /// <summary>
    /// Where the current value came from or whether it is invalid.
    /// </summary>
    public enum ItemState
    {
        Empty,
        DefaultValue,
        SyncWithDevice,
        LocallyChanged,
        LoadedFromFile,
        Error,
        /// <summary>
        /// Any state the others do not name; the change tracking drops a value in it from the
        /// changed ones.
        /// </summary>
        Other,
    }
}
