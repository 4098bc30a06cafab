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
        /// <summary>
        /// The protocols the tables' address and column texts name beside these (serial,
        /// CANopen, J1939, iTask, PROFINET, none); no description of this version gives them.
        /// </summary>
        Null,
        Rs232,
        Rs232Legacy,
        Rs485,
        CanOpen,
        J1939,
        ITask,
        ProfiNET,
        /// <summary>
        /// The names the older tables give the protocols beside these.
        /// </summary>
        ModbusTcp,
        ModBus64,
        XDevCom,
        CanAchim,
        Dfi,
        Dsci,
        Generic,
    }
}
