namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// Protocol used to talk to a sensor; values may be stored in files.
    /// </summary>
    public enum FlexProtocolType
    {
        FlexCom = 0,
        ConfigBus = 1,
        Slim = 2,
        ModBus = 3,
        Cpx = 4,
    }
}
