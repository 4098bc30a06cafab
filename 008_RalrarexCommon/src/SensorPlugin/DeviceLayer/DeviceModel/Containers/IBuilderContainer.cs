/*
 * IBuilderContainerFactory hands out IBuilderContainer instances. A container combines six
 * builder-attaching interfaces (parameters, signals, commands, histogram parameter sets, bin
 * intervals and services) with six after-build hooks for wiring items together. It adds six
 * BuildAttached methods, one per kind, matching the six attach interfaces. Builders are obtained
 * through the Attach methods and configured, and the BuildAttached methods then yield the built
 * items of each kind. The after-build interfaces let links between built items, such as dependent
 * parameters or a reset-data command, be set once those items exist.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IBuilderContainerFactory
{
    IBuilderContainer Create();
}

public interface IBuilderContainer : IParameterBuilderContainer,
    IDeviceSignalBuilderContainer,
    ICommandBuilderContainer,
    IHistogramParameterSetBuilderContainer,
    IHistogramBinIntervalsBuilderContainer,
    IServiceBuilderContainer,
    ICanSetPropertyProvidingParametersAfterBuild,
    ICanAddDependentParametersAfterBuild,
    ICanAddDependentHistogramBinIntervalsAfterBuild,
    ICanSetResetDataCommandAfterBuild,
    ICanAddSourceParametersAfterBuild,
    ICanInitVariableDecoratorFactoriesAfterBuild
{
    /// <summary>
    /// Results are IEnumerable; callers that enumerate more than once should not assume the
    /// sequence is cached.
    /// </summary>
    IEnumerable<IDeviceParameter> BuildAttachedParameters();
    IEnumerable<IDeviceCommand> BuildAttachedCommands();
    IEnumerable<IDeviceSignal> BuildAttachedSignals();
    IEnumerable<IDeviceService> BuildAttachedServices();
    IEnumerable<IHistogramParameterSet> BuildAttachedHistogramParameterSets();
    IEnumerable<IHistogramBinIntervals> BuildAttachedHistogramBinIntervals();
}
