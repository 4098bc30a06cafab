namespace Lorsavo.Common.Logging.Communication
{
    /// <summary>
    /// Which way the logged data went, in the terms of the layer that logs it.
    /// </summary>
    public enum Direction
    {
        None,
        Unkown,
        Internal,
        Ambiguous,
        Tx,
        Rx,
        Sent,
        Received,
        Reception,
        Request,
        Response,
        Confirmation,
        Initiated,
        InFromDevice,
        OutToDevice,
        OUTPUT,
        BUS_MESSAGE,
        RESPONSE_MESSAGE
    }
}
