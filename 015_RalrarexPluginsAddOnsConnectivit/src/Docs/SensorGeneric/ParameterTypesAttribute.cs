/*
 * Tags fields with operation types. The parameter view model offers a data format only for
 * operations listed here.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ParameterTypesAttribute : Attribute
    {
        public ParameterTypesAttribute(params OperationType[] parameterTypes)
        {
            ParameterTypes = parameterTypes;
        }

        public OperationType[] ParameterTypes { get; }
    }
}
