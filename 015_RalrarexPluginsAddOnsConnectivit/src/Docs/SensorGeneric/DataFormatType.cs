/*
 * Formats for showing or entering parameter bytes. The ParameterTypes attribute limits Integer,
 * UInteger and Float to reading, while Hex, Binary and String allow writing.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public enum DataFormatType
    {
        [ParameterTypes(OperationType.Read, OperationType.Write)]
        Hex,
        [ParameterTypes(OperationType.Read, OperationType.Write)]
        Binary,
        [ParameterTypes(OperationType.Read)]
        Integer,
        [ParameterTypes(OperationType.Read)]
        UInteger,
        [ParameterTypes(OperationType.Read)]
        Float,
        [ParameterTypes(OperationType.Read, OperationType.Write)]
        String
    }
}
