/*
 * Install state of an IODD: automatic, manual, or checked.
 */
namespace Ralrarex.Common.Import.IoLink;

public enum IoddState
{
    AutomaticInstalled=0,
    ManualInstalled,
    Checked,
}
