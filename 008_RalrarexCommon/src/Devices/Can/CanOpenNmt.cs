namespace Ralrarex.Common.Devices.Can
{
    /// <summary>
    /// CANopen NMT (Network Management) messages
    /// NMT is a feature of the CANopen protocol and allows the control of all the nodes on a CANopen network.
    /// The following messages are written to cob-ID 0x000
    ///
    /// NMT messages can be used e. g. to:
    /// - configure and manage the control service
    /// - initialize and control the error monitoring service
    /// - force a global reset
    /// - initialize the nodes
    /// </summary>
    public enum CanOpenNmt
    {
        /// <summary>
        /// After an "enter" command the module status changes to
        /// "Operational".
        /// </summary>
        StartNode = 0x01,

        /// <summary>
        /// After a "stop" command the module status changes to "Stopped".
        /// </summary>
        StopNode = 0x02,

        /// <summary>
        /// After an "enter pre-operational" command the module status changes to "Preoperational".
        /// </summary>
        EnterPreOperational = 0x80,

        /// <summary>
        /// A "reset" command forces a module to enter the boot-up process.
        /// </summary>
        ResetNode = 0x81,

        /// <summary>
        /// After a "reset communications" command, the module restarts the
        /// communication with the CAN bus.
        /// </summary>
        ResetCommunication = 0x82
    }
}
