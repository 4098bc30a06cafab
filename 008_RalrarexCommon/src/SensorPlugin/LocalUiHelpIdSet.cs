namespace Ralrarex.Common.SensorPlugin
{
    /// <summary>
    /// Help identifiers of the local user interface group's teach sections; an entry left empty
    /// gets the group's default.
    /// </summary>
    public class LocalUiHelpIdSet
    {
        public string LocalTeach { get; set; } = string.Empty;

        public string QTeach { get; set; } = string.Empty;
    }
}
