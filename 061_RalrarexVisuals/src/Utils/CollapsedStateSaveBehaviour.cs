namespace Ralrarex.Visuals.Utils
{
    /// <summary>
    ///     As a parameter for <see cref="CollapsedStateBehaviour" />.
    /// </summary>
    public enum CollapsedStateSaveBehaviour
    {
        /// <summary>
        /// Session keeps state only while the app runs; File persists it.
        /// </summary>
        Session,
        File,
        SaveOnCollapseToUpdate
    }
}
