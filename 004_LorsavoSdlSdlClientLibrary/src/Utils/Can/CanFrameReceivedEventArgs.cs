/*
 * Event arguments carrying one received CAN frame, set at construction and read-only.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Utils.Can
{
    public class CanFrameReceivedEventArgs : EventArgs
    {
        public CanFrameReceivedEventArgs(ICanFrame canFrame)
        {
            CanFrame = canFrame;
        }

        public ICanFrame CanFrame { get; }
    }
}
