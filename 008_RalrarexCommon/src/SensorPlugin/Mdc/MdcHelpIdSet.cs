namespace Ralrarex.Common.SensorPlugin.Mdc
{
    /// <summary>
    /// Help identifiers for the sections of the measurement data channel group; a null or empty
    /// entry leaves its section without help.
    /// </summary>
    public class MdcHelpIdSet
    {
        public string MdcSource { get; set; }

        public string MdcDescriptor { get; set; }
    }
}
