/*
 * Outcomes reported for an SRDO: one success case and four failure cases, each with a display
 * description.
 */
namespace Ralrarex.Common.Devices.CanOpen.Safety;

#pragma warning disable CA1716 // Identifiers should not match keywords
public enum SrdoIndicationType
#pragma warning restore CA1716 // Identifiers should not match keywords
{
    /// <summary>
    /// SrdoReceived is the zero value, so a default-initialized indication reads as success.
    /// </summary>
    [System.ComponentModel.Description("Valid SRDO received")]
    SrdoReceived,
    [System.ComponentModel.Description("Application data validation failed")]
    ApplicationDataInvalid,
    [System.ComponentModel.Description("Frames not received in correct order")]
    InvalidMessageSequence,
    [System.ComponentModel.Description("Safeguard Cycle Time violated")]
    SCTExpired,
    [System.ComponentModel.Description("SR Validation Time violated")]
    SRVTExpired
}
