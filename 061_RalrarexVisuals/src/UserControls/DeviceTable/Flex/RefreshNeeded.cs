namespace Ralrarex.Visuals.UserControls.DeviceTable.Flex
{
    /// <summary>
    /// Signals whether the table must be rebuilt.
    /// </summary>
    public enum RefreshNeeded
    {
        No,
        Yes,
        /// <summary>
        /// The names the tables give the answers: nothing to rebuild, or a new device or list to
        /// show.
        /// </summary>
        NotNeeded = No,
        None = No,
        NewDevice = Yes,
        EntireList = Yes
    }
}
