namespace Ralrarex.Common.Devices.IoLink.DirectParameterPage1;

/// <summary>
/// The M-sequence code a device gives for a mode in its M-sequence capability (IO-Link: 2 bits for
/// PREOPERATE, 3 bits for OPERATE); which M-sequence type a code means depends on the process data
/// lengths.
/// </summary>
public enum MSequenceType
{
    Code0,
    Code1,
    Code2,
    Code3,
    Code4,
    Code5,
    Code6,
    Code7
}
