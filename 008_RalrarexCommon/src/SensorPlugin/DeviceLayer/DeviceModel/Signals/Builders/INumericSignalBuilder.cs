/*
 * Builder contract for numeric signals that gathers the unit, number format, factor, offset and
 * range properties a numeric signal exposes, the parameters that provide unit, number format and
 * factor, and the ICanSet interfaces for choosing providing-parameter types, setting them after
 * build and setting a parameter-based converter. It lists
 * IDeviceModelPropertyBuilder<IDeviceSignal> again, although IDeviceSignalBuilder already brings
 * it in.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders
{
    public interface INumericSignalBuilder : IDeviceSignalBuilder, IHaveUnit, IHaveNumberFormat, IHaveFactor, IHaveOffset, IHaveRangeLimit,
                                             IHaveUnitProvidingParameter, IHaveNumberFormatProvidingParameter, IHaveFactorProvidingParameter,
                                             ICanSetPropertyProvidingParametersAfterBuild, ICanSetFactorProvidingParameterType,
                                             ICanSetNumberFormatProvidingParameterType, ICanSetUnitProvidingParameterType,
                                             ICanSetParameterBasedNumericValueConverter, IDeviceModelPropertyBuilder<IDeviceSignal>
    {
        /// <summary>
        /// Settable Func&lt;double, double&gt;; IHaveDeviceSignalNumericProperties declares a
        /// read-only property with the same name and type.
        /// </summary>
        Func<double, double> SetScaledValueNaNIfOutOfRangeFunc { get; set; }
    }
}
