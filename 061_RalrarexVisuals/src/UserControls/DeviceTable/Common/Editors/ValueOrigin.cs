namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors
{
    /// <summary>
    /// The origin of the value.
    /// </summary>
    public enum ValueOrigin
    {
        /// <summary>
        /// Distinguishes user edits from values loaded from a file.
        /// </summary>
        UserInput,
        File
    }
}
