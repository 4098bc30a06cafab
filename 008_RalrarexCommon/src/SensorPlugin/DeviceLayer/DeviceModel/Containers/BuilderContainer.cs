/*
 * Collects one builder per attached type, in six lists by item kind, and later builds them all
 * with one shared Autofac component context. The first Attach* call for a type takes its builder
 * from the type's public static parameterless GetBuilder; later calls return that same builder, so
 * repeated attaches configure one builder. The Build* calls turn each list into items in
 * first-attach order. The after-build calls then hand the finished containers to every builder, of
 * any kind, that implements the matching ICan* interface; DeviceModelBase.Initialize calls them
 * only after all Build* calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

/// <summary>
/// Builder container of one device model: each attached type gets the builder of its static
/// GetBuilder, one per type, built in attach order with the container's component context.
/// </summary>
public class BuilderContainer : IBuilderContainer
{
    #region fields

    /// <summary>
    /// Handed unchanged to every Build call of every builder in the lists below.
    /// </summary>
    private readonly IComponentContext _componentContext;
    /// <summary>
    /// Each list holds at most one entry per type, because Attach returns the existing builder
    /// before it adds anything; list order is first-attach order and therefore build order.
    /// </summary>
    private readonly List<(Type Type, IDeviceParameterBuilder Builder)> _parameterBuilders = new();
    private readonly List<(Type Type, IDeviceCommandBuilder Builder)> _commandBuilders = new();
    private readonly List<(Type Type, IDeviceSignalBuilder Builder)> _signalBuilders = new();
    private readonly List<(Type Type, IDeviceServiceBuilder Builder)> _serviceBuilders = new();
    private readonly List<(Type Type, IHistogramParameterSetBuilder Builder)> _histogramParameterSetBuilders = new();
    private readonly List<(Type Type, IHistogramBinIntervalsBuilder Builder)> _histogramBinIntervalsBuilders = new();

    #endregion

    #region constructors

    public BuilderContainer(IComponentContext componentContext)
    {
        _componentContext = componentContext;
    }

    #endregion

    #region attach

    /// <summary>
    /// The Attach* methods differ only in the list and builder interface they pass; the generic
    /// constraint keeps each type in the list of its own kind.
    /// </summary>
    public IDeviceParameterBuilder AttachParameterBuilderForType<T>() where T : IDeviceParameter => Attach<T, IDeviceParameterBuilder>(_parameterBuilders);

    public IDeviceCommandBuilder AttachCommandBuilderForType<T>() where T : IDeviceCommand => Attach<T, IDeviceCommandBuilder>(_commandBuilders);

    public IDeviceSignalBuilder AttachSignalBuilderForType<T>() where T : IDeviceSignal => Attach<T, IDeviceSignalBuilder>(_signalBuilders);

    public IDeviceServiceBuilder AttachServiceBuilderForType<T>() where T : IDeviceService => Attach<T, IDeviceServiceBuilder>(_serviceBuilders);

    public IHistogramParameterSetBuilder AttachHistogramParameterSetBuilderForType<T>() where T : IHistogramParameterSet =>
        Attach<T, IHistogramParameterSetBuilder>(_histogramParameterSetBuilders);

    public IHistogramBinIntervalsBuilder AttachHistogramBinIntervalsBuilderForType<T>() where T : IHistogramBinIntervals =>
        Attach<T, IHistogramBinIntervalsBuilder>(_histogramBinIntervalsBuilders);

    #endregion

    #region build

    /// <summary>
    /// Each call runs Build again on every attached builder, in attach order; ToList makes that
    /// happen now rather than when the result is enumerated. With nothing attached, the result is
    /// an empty list.
    /// </summary>
    public IEnumerable<IDeviceParameter> BuildAttachedParameters() => _parameterBuilders.Select(x => x.Builder.Build(_componentContext)).ToList();

    public IEnumerable<IDeviceCommand> BuildAttachedCommands() => _commandBuilders.Select(x => x.Builder.Build(_componentContext)).ToList();

    public IEnumerable<IDeviceSignal> BuildAttachedSignals() => _signalBuilders.Select(x => x.Builder.Build(_componentContext)).ToList();

    public IEnumerable<IDeviceService> BuildAttachedServices() => _serviceBuilders.Select(x => x.Builder.Build(_componentContext)).ToList();

    public IEnumerable<IHistogramParameterSet> BuildAttachedHistogramParameterSets() =>
        _histogramParameterSetBuilders.Select(x => x.Builder.Build(_componentContext)).ToList();

    public IEnumerable<IHistogramBinIntervals> BuildAttachedHistogramBinIntervals() =>
        _histogramBinIntervalsBuilders.Select(x => x.Builder.Build(_componentContext)).ToList();

    #endregion

    #region after build

    /// <summary>
    /// Each after-build step visits attached builders of all six kinds, not only parameter
    /// builders, and skips those lacking the step's interface.
    /// </summary>
    public void SetPropertyProvidingParametersAfterBuild(DeviceModel.IParameterContainer parameterContainer) =>
        ForEach<ICanSetPropertyProvidingParametersAfterBuild>(x => x.SetPropertyProvidingParametersAfterBuild(parameterContainer));

    public void AddDependentParametersAfterBuild(DeviceModel.IParameterContainer parameterContainer) =>
        ForEach<ICanAddDependentParametersAfterBuild>(x => x.AddDependentParametersAfterBuild(parameterContainer));

    public void AddDependentHistogramBinIntervalsAfterBuild(IHistogramBinIntervalsContainer histogramBinIntervalContainer) =>
        ForEach<ICanAddDependentHistogramBinIntervalsAfterBuild>(x => x.AddDependentHistogramBinIntervalsAfterBuild(histogramBinIntervalContainer));

    public void SetResetDataCommandAfterBuild(DeviceModel.ICommandContainer commandContainer) =>
        ForEach<ICanSetResetDataCommandAfterBuild>(x => x.SetResetDataCommandAfterBuild(commandContainer));

    public void AddSourceParametersAfterBuild(DeviceModel.IParameterContainer parameterContainer) =>
        ForEach<ICanAddSourceParametersAfterBuild>(x => x.AddSourceParametersAfterBuild(parameterContainer));

    public void InitVariableDecoratorFactoriesAfterBuild(DeviceModel.IParameterContainer deviceModelBase) =>
        ForEach<ICanInitVariableDecoratorFactoriesAfterBuild>(x => x.InitVariableDecoratorFactoriesAfterBuild(deviceModelBase));

    #endregion

    #region helpers

    /// <summary>
    /// Returns the builder attached for T, or takes a new one from the static GetBuilder of T.
    /// </summary>
    private static TBuilder Attach<T, TBuilder>(List<(Type Type, TBuilder Builder)> builders)
    {
        // For a type not yet attached, FirstOrDefault yields the default tuple, whose Builder is
        // null; that null is how "not attached yet" is detected.
        var attached = builders.FirstOrDefault(x => x.Type == typeof(T));
        if (attached.Builder != null)
        {
            return attached.Builder;
        }

        // Type.EmptyTypes selects the parameterless overload, and GetMethod without binding flags
        // finds only public methods, so a non-public GetBuilder counts as missing; an instance
        // GetBuilder is refused by the IsStatic check.
        var method = typeof(T).GetMethod("GetBuilder", Type.EmptyTypes);
        if (method == null || !method.IsStatic)
        {
            throw new ArgumentException("There is no GetBuilder method in " + typeof(T).FullName);
        }

        // A null return also fails this pattern, so a GetBuilder that returns null or a builder of
        // another kind throws here rather than being stored. TeachWindowCommand's GetBuilder is
        // declared to return IDeviceCommandBuilder, so its non-null result passes for
        // AttachCommandBuilderForType<TeachWindowCommand>.
        if (method.Invoke(null, null) is not TBuilder builder)
        {
            throw new ArgumentException($"GetBuilder of {typeof(T).FullName} gives no {typeof(TBuilder).Name}");
        }

        // Added only after both checks pass, so a failed attach leaves the list unchanged, and a
        // later attach of the same type calls GetBuilder again.
        builders.Add((typeof(T), builder));
        return builder;
    }

    /// <summary>
    /// Every attached builder of any kind that takes part in the given after-build step.
    /// </summary>
    private void ForEach<TCan>(Action<TCan> action)
    {
        // The casts to object let the six differently typed lists form one sequence. The visiting
        // order is parameter, histogram bin interval, command, histogram parameter set, signal,
        // then service builders, each in attach order.
        var builders = _parameterBuilders.Select(x => (object) x.Builder)
            .Concat(_histogramBinIntervalsBuilders.Select(x => (object) x.Builder))
            .Concat(_commandBuilders.Select(x => (object) x.Builder))
            .Concat(_histogramParameterSetBuilders.Select(x => (object) x.Builder))
            .Concat(_signalBuilders.Select(x => (object) x.Builder))
            .Concat(_serviceBuilders.Select(x => (object) x.Builder));
        // OfType both filters and casts: a builder that does not implement TCan is skipped, and
        // one that does gets the action once.
        foreach (var builder in builders.OfType<TCan>())
        {
            action(builder);
        }
    }

    #endregion
}
