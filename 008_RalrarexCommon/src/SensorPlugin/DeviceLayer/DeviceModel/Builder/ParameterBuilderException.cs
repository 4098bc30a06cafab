/*
 * Reports a failure while configuring or building a device parameter.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public class ParameterBuilderException : Exception
    {
        public ParameterBuilderException(string text) : base(text)
        {
        }
    }
}
