/*
 * Transport protocol choices for update traffic: TP20 or KLine.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public enum TransportProtocol
    {
        TP20,
        KLine,
    }
}
