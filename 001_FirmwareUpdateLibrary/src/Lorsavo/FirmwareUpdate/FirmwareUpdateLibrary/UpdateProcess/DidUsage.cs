namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    /// <summary>
    /// How a data identifier is treated during an update.
    /// </summary>
    public enum DidUsage
    {
        Mandatory,
        Optional,
        NotUsed,
        // Names the DID specifications use for the same two cases.
        Available = Mandatory,
        NotAvailable = NotUsed,
    }
}
