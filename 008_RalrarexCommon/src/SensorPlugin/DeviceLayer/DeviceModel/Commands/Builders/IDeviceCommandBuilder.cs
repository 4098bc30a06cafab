/*
 * Declares the settings used to build an IDeviceCommand. Value, VariableId and
 * BeforeExecutionDelay are settable here but read-only on IDeviceCommand, so they must be set on
 * the builder. IsBuilderOf takes a runtime Type, so a caller can match a builder to a command type
 * held as a value rather than a generic argument.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

public interface IDeviceCommandBuilder : IDeviceModelPropertyBuilder<IDeviceCommand>, IHaveTitle, ICanAddDependentParameterTypes, ICanAddDependentParametersAfterBuild
{
    ulong Value { get; set; }
    string VariableId { get; set; }
    bool WithUserNotify { get; set; }
    TimeSpan? BeforeExecutionDelay { get; set; }
    bool IsBuilderOf(Type commandType);
}
