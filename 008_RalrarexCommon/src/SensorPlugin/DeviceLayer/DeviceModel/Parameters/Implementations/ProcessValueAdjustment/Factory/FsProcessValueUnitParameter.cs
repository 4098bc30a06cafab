/*
 * Wraps a LongParameter holding the factory process value unit, read from sub-index 4 of the
 * calibration settings, and turns the device's raw code into a Unit. The builder registers a fixed
 * table of device states that pair numeric codes with units, and ActualUnit converts whichever
 * state flag is current into its unit so callers never handle the raw code.
 */
using System.Collections.Generic;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;


public class FsProcessValueUnitParameter(LongParameter parameter)
        : LongParameterDecoratorBase(parameter), IFsProcessValueUnitParameter
{
    /// <summary>
    /// Returns Unit.None when there is no current state flag or ToUnit gives null, so callers
    /// always get a Unit value rather than null.
    /// </summary>
    public Utils.Unit ActualUnit => ActualStateFlag?.ToUnit() ?? Utils.Unit.None;

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<FsProcessValueUnitParameter>().WithVariableId("V_FS_TransducerCalibrationSettings")
                                                               .WithSubIndex(4)
                                                               .WithTitle("Process value unit")
                                                               .WithOverwritingStates(new List<DeviceState>
                                                               {
                                                                   new DeviceState(1088, Utils.Unit.Kilogram),
                                                                   new DeviceState(1092, Utils.Unit.Ton),
                                                                   new DeviceState(1120, Utils.Unit.Newton),
                                                                   new DeviceState(1121, Utils.Unit.Meganewton),
                                                                   new DeviceState(1122, Utils.Unit.Kilonewton),
                                                                   new DeviceState(1423, Utils.Unit.MicrometerPerMeter),
                                                                   new DeviceState(1425, Utils.Unit.MilliVoltPerVolt)
                                                               });
}
