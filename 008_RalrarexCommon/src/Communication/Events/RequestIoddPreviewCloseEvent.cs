namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Asks the dialog that shows a found IODD's preview to close.
    /// </summary>
    public class RequestIoddPreviewCloseEvent
    {
    }
}
