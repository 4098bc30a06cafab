namespace Lorsavo.Common.Logging.Communication
{
    /// <summary>
    /// The protocol layer a communication log entry comes from.
    /// </summary>
    public enum LogLayer
    {
        IO,
        Datalink,
        Data,
        Transport,
        Session,
        Service,
        Uds,
        Application,
        Builder,
        SmiProtocol,
        ConfigBusApplicationLayer,
        DEVICE
    }
}
