/*
 * Holds a sensor's parameters, signals, commands, histogram parameter sets and bin intervals,
 * services, BLOBs and validators, and serves typed lookups over them. Initialize first assigns the
 * additions to the model. It then lets the model and then each addition attach builders kind by
 * kind, and builds parameters before every other kind through the builder container. Next it runs
 * the container's after-build linking steps with this model as the container and attaches
 * parameter collections. Only when a sensor was given does it set the sync engine and value change
 * handler and assign the sensor to every item. Dispose unassigns the sensor from the items and
 * then disposes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Sdl.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Base of every sensor's device model. Derived models declare their parameters, signals, commands,
/// histograms, services and validators in the Attach* overrides; Initialize builds them all
/// through the builder container and assigns them to the sensor.
/// </summary>
public abstract class DeviceModelBase : IDeviceModel, Containers.IParameterContainer, Containers.ICommandContainer,
    Containers.ISignalContainer
{
    #region fields

    /// <summary>
    /// Null when the sensorless constructor was used; SensorIdentity is then null, and Initialize
    /// stops before any sync engine, handler or device assignment.
    /// </summary>
    private readonly ISensor _sensor;
    /// <summary>
    /// May be null; Initialize then gets a null sync engine through the null-conditional call and
    /// hands that to every item.
    /// </summary>
    private readonly IVariableSyncManager _variableSyncManager;
    private readonly IDeviceCommandFactory _deviceCommandFactory;
    /// <summary>
    /// Required: the constructor throws ArgumentNullException on null, because every Attach* and
    /// Build* step goes through it.
    /// </summary>
    private readonly IBuilderContainer _builderContainer;
    /// <summary>
    /// Run in the order AttachValidator added them; CheckValidation stops at the first failure.
    /// </summary>
    private readonly List<ISensorValidation> _validators = new();
    /// <summary>
    /// Filled by Initialize from CreateModelAdditions, in the order that method yields them.
    /// </summary>
    private readonly List<IDeviceModelAddition> _additions = new();
    /// <summary>
    /// Not readonly: AddItem and AddParameter append to it, and Initialize inserts the built
    /// parameters at its front.
    /// </summary>
    private List<IDeviceParameter> _parameters = new();
    /// <summary>
    /// These five fields are replaced in Initialize by the freshly built lists. Only items added
    /// after that assignment stay beside the built ones.
    /// </summary>
    private List<IDeviceSignal> _signals = new();
    private List<IDeviceCommand> _commands = new();
    private List<IDeviceService> _services = new();
    private List<IHistogramParameterSet> _histogramParameterSets = new();
    private List<IHistogramBinIntervals> _histogramBinIntervals = new();
    /// <summary>
    /// Filled only by AddItem(BlobData); they take part in device assignment and disposal through
    /// GetAllAssignables.
    /// </summary>
    private readonly List<IBlobData> _blobs = new();
    /// <summary>
    /// One set shared by parameter, command and signal attaches; histogram and service attaches are
    /// not recorded, so no IsAttached check exists for them.
    /// </summary>
    private readonly HashSet<Type> _attachedTypes = new();
    /// <summary>
    /// The repeating timer subscription from StartCyclicUpdate; it is null when the sensor offers
    /// no matching SDL signals.
    /// </summary>
    private IDisposable _sdlSignalUpdates;
    /// <summary>
    /// Set on the first Dispose call so that later calls return at once.
    /// </summary>
    private bool _disposed;

    #endregion

    #region constructors

    /// <summary>
    /// The chained constructor runs first and validates the builder container; only then is the
    /// sensor stored.
    /// </summary>
    protected DeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : this(variableSyncManager, deviceCommandFactory, builderContainer)
    {
        _sensor = sensor;
    }

    /// <summary>
    /// Builds a model without a sensor; nothing is assigned to a device on Initialize.
    /// </summary>
    protected DeviceModelBase(IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
    {
        _variableSyncManager = variableSyncManager;
        _deviceCommandFactory = deviceCommandFactory;
        _builderContainer = builderContainer ?? throw new ArgumentNullException(nameof(builderContainer));
    }

    #endregion

    #region properties

    /// <summary>
    /// Raised only through OnPropertyChanged, which derived models call.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    public IIdentity SensorIdentity => _sensor?.Identity;

    /// <summary>
    /// Written by CheckValidation on each run, but also settable from outside.
    /// </summary>
    public SensorValidationResult SensorValidationResult { get; set; }

    /// <summary>
    /// Stays null without a sensor; with one it is whatever CreateParameterValueChangeHandler
    /// returns, which by default is null.
    /// </summary>
    public IParameterValueChangeHandler ParameterValueChangeHandler { get; private set; }

    #endregion

    #region methods

    public virtual void Initialize()
    {
        // A null from CreateModelAdditions is treated as no additions.
        foreach (var addition in CreateModelAdditions() ?? Enumerable.Empty<IDeviceModelAddition>())
        {
            // Assigned before any Attach* call, so an addition's DeviceModel is set by the time
            // its own hooks run.
            addition.AssignDeviceModel(this);
            _additions.Add(addition);
        }

        // Parameters come first: signals, commands and collections look them up once built.
        AttachParameters();
        // For each kind, an addition attaches after the model's own override, so its builders come
        // later in build order; a type both of them attach shares one builder. The insertion below
        // puts built parameters ahead of AddItem ones: AddItem(p) in AttachParameters, then
        // builders A and B, gives [A, B, p], and GetParameter returns the first match.
        _additions.ForEach(x => x.AttachParameters());
        // Parameters a model added itself (AddItem) stay beside the built ones.
        _parameters.InsertRange(0, _builderContainer.BuildAttachedParameters());
        AttachHistogramBinIntervals();
        _additions.ForEach(x => x.AttachHistogramBinIntervals());
        AttachCommands();
        _additions.ForEach(x => x.AttachCommands());
        AttachHistogramParameterSets();
        _additions.ForEach(x => x.AttachHistogramParameterSets());
        AttachSignals();
        _additions.ForEach(x => x.AttachSignals());
        // Services, BLOBs and validators are attached by the model only; no addition step is
        // called for them.
        AttachServices();
        AttachBlobs();
        AttachValidators();

        // All kinds are attached before any of these builds, so items built here can be looked up
        // by their builders' after-build steps no matter which kind was attached first.
        _histogramBinIntervals = _builderContainer.BuildAttachedHistogramBinIntervals().ToList();
        _commands = _builderContainer.BuildAttachedCommands().ToList();
        _histogramParameterSets = _builderContainer.BuildAttachedHistogramParameterSets().ToList();
        _signals = _builderContainer.BuildAttachedSignals().ToList();
        _services = _builderContainer.BuildAttachedServices().ToList();

        // The after-build steps reach every kind of builder (signals and commands link parameters
        // too), so they run once everything is built; the sources come first, as a providing
        // parameter's setter reads its provider at once, and a calculated provider its sources.
        _builderContainer.AddSourceParametersAfterBuild(this);
        _builderContainer.SetPropertyProvidingParametersAfterBuild(this);
        _builderContainer.AddDependentParametersAfterBuild(this);
        _builderContainer.InitVariableDecoratorFactoriesAfterBuild(this);
        _builderContainer.AddDependentHistogramBinIntervalsAfterBuild(this);
        _builderContainer.SetResetDataCommandAfterBuild(this);

        // Collections are attached last, after every item is built and linked, with the model's
        // override again before the additions'.
        AttachParameterCollections();
        _additions.ForEach(x => x.AttachParameterCollections());

        // Without a sensor the model is built and linked but has no sync engine, no value change
        // handler and no assigned device.
        if (_sensor == null)
        {
            return;
        }

        var syncEngine = _variableSyncManager?.GetSyncEngine(_sensor);
        SetSyncEngine(syncEngine);
        // The handler may be null by default; it is still handed to every parameter implementing
        // INeedParameterValueChangeHandler.
        ParameterValueChangeHandler = CreateParameterValueChangeHandler(_sensor, syncEngine);
        foreach (var parameter in _parameters.OfType<INeedParameterValueChangeHandler>())
        {
            parameter.SetValueChangeHandler(ParameterValueChangeHandler);
        }

        // Assignment happens only after the sync engine and handler are set, and reaches
        // parameters, signals, commands, services, the assignable histogram items and BLOBs.
        foreach (var item in GetAllAssignables())
        {
            item.AssignDevice(_sensor);
        }
    }

    /// <summary>
    /// Whether the sensor has the variable and it can be read.
    /// </summary>
    public bool CanReadParameter(string variableId, int subIndex) =>
        _sensor?.GetVariable<Devices.Variables.ISensorVariable>(variableId, subIndex)?.IsReadable == true;

    public bool HasAddition<T>() where T : IDeviceModelAddition => _additions.OfType<T>().Any();

    public T GetAddition<T>() where T : IDeviceModelAddition => _additions.OfType<T>().FirstOrDefault();

    public bool CheckValidation(ISensor sensor, out string validationMessage)
    {
        // The first failing validator decides; its explanation is the message.
        foreach (var validator in _validators)
        {
            var result = validator.Execute(sensor);
            if (!result.Passed)
            {
                SensorValidationResult = result;
                validationMessage = result.Explanation;
                return false;
            }
        }

        // With no validators, or when all pass, the result is a passing one and the message is
        // null.
        SensorValidationResult = new SensorValidationResult(true);
        validationMessage = null;
        return true;
    }

    /// <summary>
    /// Only parameters, commands, histogram parameter sets and bin intervals receive the engine;
    /// signals, services and BLOBs do not.
    /// </summary>
    public void SetSyncEngine(IVariableSyncEngine syncEngine)
    {
        foreach (var parameter in _parameters)
        {
            parameter.SetSyncEngine(syncEngine);
        }

        foreach (var command in _commands)
        {
            command.SetSyncEngine(syncEngine);
        }

        foreach (var histogramParameterSet in _histogramParameterSets)
        {
            histogramParameterSet.SetSyncEngine(syncEngine);
        }

        foreach (var histogramBinIntervals in _histogramBinIntervals)
        {
            histogramBinIntervals.SetSyncEngine(syncEngine);
        }
    }

    /// <summary>
    /// Also asks the sensor's SDL signals that the model's signals take (they refresh only when
    /// asked) for their values, 100 ms (the signal builders' interval) after each round until
    /// StopCyclicUpdate, so a slow line never piles rounds up.
    /// </summary>
    public void StartCyclicUpdate()
    {
        _parameters.ForEach(x => x.StartCyclicUpdate());
        // Only the sensor's ISdlSignal instances whose Id matches a model signal's Id are kept;
        // without a sensor the list is null.
        var sdlSignals = _sensor?.GetSignals().OfType<ISdlSignal>().Where(s => _signals.Any(x => x.Id == s.Id)).ToList();
        // A null list or a list with zero entries gives no subscription. Timer fires once and
        // completes, and Repeat subscribes again, so the next 100 ms wait starts only after the
        // updates of the previous round have run.
        _sdlSignalUpdates = sdlSignals?.Count > 0 ? Observable.Timer(TimeSpan.FromMilliseconds(100)).Repeat().Subscribe(_ => sdlSignals.ForEach(s => s.Update())) : null;
    }

    public void StopCyclicUpdate()
    {
        _parameters.ForEach(x => x.StopCyclicUpdate());
        _sdlSignalUpdates?.Dispose();
    }

    public virtual void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        // Set before any work, so a call made while disposing returns at once.
        _disposed = true;
        _sdlSignalUpdates?.Dispose();
        // Every item reporting an assigned device is unassigned before any item is disposed.
        foreach (var item in GetAllAssignables().Where(x => x.IsDeviceAssigned))
        {
            item.UnAssignDevice();
        }

        foreach (var disposable in GetAllAssignables().OfType<IDisposable>())
        {
            disposable.Dispose();
        }
    }

    /// <summary>
    /// The default has no additions; a null return is treated the same by Initialize.
    /// </summary>
    protected virtual IEnumerable<IDeviceModelAddition> CreateModelAdditions() => Enumerable.Empty<IDeviceModelAddition>();

    protected virtual IParameterValueChangeHandler CreateParameterValueChangeHandler(ISensor sensor, IVariableSyncEngine syncEngine) => null;

    /// <summary>
    /// Each hook is called once by Initialize in the order that method shows; the defaults attach
    /// nothing.
    /// </summary>
    protected virtual void AttachParameters() { }

    protected virtual void AttachSignals() { }

    protected virtual void AttachCommands() { }

    protected virtual void AttachValidators() { }

    protected virtual void AttachHistogramParameterSets() { }

    protected virtual void AttachHistogramBinIntervals() { }

    protected virtual void AttachParameterCollections() { }

    protected virtual void AttachServices() { }

    protected virtual void AttachBlobs() { }

    protected void AttachValidator(ISensorValidation validator) => _validators.Add(validator);

    protected void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    /// <summary>
    /// Parameters are cast at run time, so a parameter that is not IDeviceAssignable throws when
    /// this is enumerated; the histogram lists are filtered with OfType instead, so their items
    /// that are not assignable are skipped.
    /// </summary>
    private IEnumerable<IDeviceAssignable> GetAllAssignables() =>
        _parameters.Cast<IDeviceAssignable>().Concat(_signals).Concat(_commands).Concat(_services)
            .Concat(_histogramParameterSets.OfType<IDeviceAssignable>())
            .Concat(_histogramBinIntervals.OfType<IDeviceAssignable>()).Concat(_blobs);

    #endregion

    #region containers

    /// <summary>
    /// The type is recorded even if the container then throws for a missing or unsuitable
    /// GetBuilder.
    /// </summary>
    public IDeviceParameterBuilder AttachParameter<T>() where T : IDeviceParameter
    {
        _attachedTypes.Add(typeof(T));
        return _builderContainer.AttachParameterBuilderForType<T>();
    }

    /// <summary>
    /// The builders of the older Builder namespace build into this model through AddParameter.
    /// </summary>
    Builder.IDeviceParameterBuilder IParameterContainer.AttachParameter<T>()
    {
        // Works only when the builder container also implements the older
        // Builder.IParameterBuilderContainer; otherwise it throws NotSupportedException.
        _attachedTypes.Add(typeof(T));
        return (_builderContainer as Builder.IParameterBuilderContainer)?.GetParameterBuilder<T>()
               ?? throw new NotSupportedException("The builder container builds no Builder.IDeviceParameterBuilder.");
    }

    /// <summary>
    /// T is not used; the parameter is appended to the end of the list as given.
    /// </summary>
    public void AddParameter<T>(IDeviceParameter parameter) where T : IDeviceParameter => _parameters.Add(parameter);

    /// <summary>
    /// Adds a parameter the model made itself (not through a builder) and hands it back.
    /// </summary>
    protected T AddItem<T>(T parameter) where T : IDeviceParameter
    {
        // The decorator factory is given this model's own list object, the same one Initialize
        // later inserts the built parameters into.
        parameter.VariableDecoratorFactory?.InjectParameters(_parameters);
        _parameters.Add(parameter);
        return parameter;
    }

    /// <summary>
    /// Adds a BLOB the model reads from its sensor; it is assigned the sensor with the parameters.
    /// </summary>
    protected BlobData AddItem(BlobData blob)
    {
        _blobs.Add(blob);
        return blob;
    }

    /// <summary>
    /// True as soon as AttachParameter&lt;T&gt; is called, even before Initialize builds it;
    /// IsParameterBuilt checks the built list instead.
    /// </summary>
    public bool IsParameterAttached<T>() where T : IDeviceParameter => _attachedTypes.Contains(typeof(T));

    public bool IsParameterBuilt<T>() where T : IDeviceParameter => HasParameter<T>();

    /// <summary>
    /// Returns the first parameter of type T in list order, or default when none is present.
    /// </summary>
    public T GetParameter<T>() where T : IDeviceParameter => _parameters.OfType<T>().FirstOrDefault();

    public bool HasParameter<T>() where T : IDeviceParameter => _parameters.OfType<T>().Any();

    /// <summary>
    /// Returns the live list, so later additions show through it.
    /// </summary>
    public IEnumerable<IDeviceParameter> GetAllParameters() => _parameters;

    public IDeviceCommandBuilder AttachCommand<T>() where T : IDeviceCommand
    {
        _attachedTypes.Add(typeof(T));
        return _builderContainer.AttachCommandBuilderForType<T>();
    }

    Builder.IDeviceCommandBuilder ICommandContainer.AttachCommand<T>()
    {
        _attachedTypes.Add(typeof(T));
        return (_builderContainer as Builder.ICommandBuilderContainer)?.GetCommandBuilder<T>()
               ?? throw new NotSupportedException("The builder container builds no Builder.IDeviceCommandBuilder.");
    }

    public void AddCommand<T>(IDeviceCommand command) where T : IDeviceCommand => _commands.Add(command);

    public bool IsCommandAttached<T>() where T : IDeviceCommand => _attachedTypes.Contains(typeof(T));

    public bool IsCommandBuilt<T>() where T : IDeviceCommand => HasCommand<T>();

    public T GetCommand<T>() where T : IDeviceCommand => _commands.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Lazy: the filter runs over the command list as it is at enumeration time.
    /// </summary>
    public IEnumerable<T> GetAllCommandsOfType<T>() where T : IDeviceCommand => _commands.OfType<T>();

    public IEnumerable<IDeviceCommand> GetAllCommands() => _commands;

    public bool HasCommand<T>() where T : IDeviceCommand => _commands.OfType<T>().Any();

    public IDeviceSignalBuilder AttachSignal<T>() where T : IDeviceSignal
    {
        _attachedTypes.Add(typeof(T));
        return _builderContainer.AttachSignalBuilderForType<T>();
    }

    Builder.IDeviceSignalBuilder ISignalContainer.AttachSignal<T>()
    {
        _attachedTypes.Add(typeof(T));
        return (_builderContainer as Builder.IDeviceSignalBuilderContainer)?.GetSignalBuilder<T>()
               ?? throw new NotSupportedException("The builder container builds no Builder.IDeviceSignalBuilder.");
    }

    public void AddSignal<T>(IDeviceSignal signal) where T : IDeviceSignal => _signals.Add(signal);

    public bool IsSignalAttached<T>() where T : IDeviceSignal => _attachedTypes.Contains(typeof(T));

    public bool IsSignalBuilt<T>() where T : IDeviceSignal => HasSignal<T>();

    public T GetSignal<T>() where T : IDeviceSignal => _signals.OfType<T>().FirstOrDefault();

    public bool HasSignal<T>() where T : IDeviceSignal => _signals.OfType<T>().Any();

    /// <summary>
    /// Unlike parameters, commands and signals, this does not record the type in _attachedTypes;
    /// AttachHistogramBinIntervals and AttachService do not either.
    /// </summary>
    public IHistogramParameterSetBuilder AttachHistogramParameterSet<T>() where T : IHistogramParameterSet =>
        _builderContainer.AttachHistogramParameterSetBuilderForType<T>();

    public T GetHistogramParameterSet<T>() where T : IHistogramParameterSet => _histogramParameterSets.OfType<T>().FirstOrDefault();

    public bool HasHistogramParameterSet<T>() where T : IHistogramParameterSet => _histogramParameterSets.OfType<T>().Any();

    public IHistogramBinIntervalsBuilder AttachHistogramBinIntervals<T>() where T : IHistogramBinIntervals =>
        _builderContainer.AttachHistogramBinIntervalsBuilderForType<T>();

    public T GetHistogramBinIntervals<T>() where T : IHistogramBinIntervals => _histogramBinIntervals.OfType<T>().FirstOrDefault();

    public bool HasHistogramBinIntervals<T>() where T : IHistogramBinIntervals => _histogramBinIntervals.OfType<T>().Any();

    public IEnumerable<IHistogramBinIntervals> GetAllHistogramBinIntervals() => _histogramBinIntervals;

    public IDeviceServiceBuilder AttachService<T>() where T : IDeviceService => _builderContainer.AttachServiceBuilderForType<T>();

    public T GetService<T>() where T : IDeviceService => _services.OfType<T>().FirstOrDefault();

    public bool HasService<T>() where T : IDeviceService => _services.OfType<T>().Any();

    #endregion
}
