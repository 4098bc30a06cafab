namespace Ralrarex.Common.PluginInterfaces
{
    /// <summary>
    /// How groups in a page side pane open and close.
    /// </summary>
    public enum GroupExpansionModes
    {
        /// <summary>
        /// Each group handles its expansion state individually.
        /// </summary>
        Individual,

        /// <summary>
        /// Each group handles its expansion state individually but the initial state is different. Only the first group starts opened, every other one starts collapsed.
        /// </summary>
        IndividualFirstExpanded,

        /// <summary>
        /// Only the first group is initially expanded. Expanding a group collapses all other groups.
        /// </summary>
        OneAtATime,

        /// <summary>
        /// All groups will be collapsed initially.
        /// </summary>
        InitiallyAllClosed
    }
}
