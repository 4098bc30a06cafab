/*
 * IODD versions, each with its display text as the Description.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Import.IoLink;

public enum IoddVersion
{
    [Description("Unknown")]
    Unknown = 0,
    [Description("1.0")]
    V10 = 1,
    [Description("1.1")]
    V11 = 2,
}
