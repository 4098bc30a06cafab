/*
 * Lists firmware variants, each tagged with a Description attribute string that reflection can
 * read back.
 */
using System.ComponentModel;

namespace Ralrarex.Common.J1939.Import.Dbc;

public enum FirmwareType
{
    [Description("R600V.DAE0-11188367")]
    MOF,
    [Description("R600V.DAE0-11209335")]
    MSF,
    [Description("R600V.DAH5-11205779")]
    SOF,
    [Description("R600V.DAH5-11221283")]
    M8F,
    [Description("R600V.RAH5-11225384")]
    VRFT
}
