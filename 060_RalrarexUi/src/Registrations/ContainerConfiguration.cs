/*
 * Builds the Autofac container the whole program resolves from: Build registers the path
 * configuration and settings, then the common, library, visual, backend, service and screen
 * registrations in that order, and last one Autofac module per plugin installer, all sharing one
 * plugin activation service. When one instance of a service is asked for, Autofac by default takes
 * the last registration; an IEnumerable gets them all in registration order, so this order decides
 * both which implementation a constructor gets and the order of lists such as the start
 * components. Most services are single instances; screen view models and per-model device services
 * are made anew at each resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.App;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Import;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.J1939.Import.Spn;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Import.IoLink.Loader;
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.Configuration;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Common.Licensing;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Protocols.Dcp;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.Tracing;
using Ralrarex.Common.Services;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.UserManagement;
using Ralrarex.Identity.StandIn;
using Ralrarex.Ui.Licenses;
using Ralrarex.Ui.Models;
using Ralrarex.Ui.Services;
using Ralrarex.Ui.Services.OfflineLogin;
using Ralrarex.Ui.ViewModels;
using Ralrarex.Ui.ViewModels.Extensions;
using Ralrarex.Visuals.HelpTip.Factory;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.Utils.ProcessDataViewer;

namespace Ralrarex.Ui.Registrations;

/// <summary>
/// The program's container: Caliburn's event aggregator and window manager, the services of the
/// libraries that no plugin installer registers, the backend clients, the program's own services
/// and screens, and the installer module of every plugin in the build.
/// </summary>
public static class ContainerConfiguration
{
    /// <summary>
    /// The name of the file in the data folder that lists the plugins the user switched off.
    /// </summary>
    public const string InactivePluginsFileName = "InactivePlugins.json";

    /// <summary>
    /// How often the offline screen checks the connection.
    /// </summary>
    public static readonly TimeSpan OfflineScreenRefreshInterval = TimeSpan.FromSeconds(10);

    /// <summary>
    /// The installer of every plugin in the build; a plugin that comes into the build adds its line.
    /// </summary>
    public static IEnumerable<PluginInstaller> CreatePluginInstallers()
    {
        // A new installer object is made for each entry on every call, and this order is the order
        // Build registers the modules in, so a later plugin's registration of a service already
        // registered wins single resolves and comes later in enumerations.
        return new PluginInstaller[]
        {
            new Plugins.Devices.Ixxat.Installer(),
            new Plugins.IoLinkMasters.Lorsavo.Installer(),
            new Plugins.IoLinkMasters.Belden.Installer(),
            new Plugins.IoLinkMasters.CMxxx.Installer(),
            new Plugins.IoLinkMasters.Comtrol.Installer(),
            new Plugins.IoLinkMasters.Zennetra.Installer(),
            new Plugins.IoLinkMasters.Elnero.Installer(),
            new Plugins.Sensors.PADxx.Installer(),
            new Plugins.Sensors.PF20x.Installer(),
            new Plugins.Sensors.PLPxx.Installer(),
            new Plugins.Sensors.ULxx.Installer(),
            new Plugins.Sensors.Pxxx.Installer(),
            new Plugins.Sensors.Uxxx.Installer(),
            new Plugins.AddOns.Catalog.Installer(),
            new Plugins.Sensors.O40.Installer(),
            new Plugins.Sensors.EAMxxx.Installer(),
            new Plugins.Sensors.GCAxx.Installer(),
            new Plugins.Sensors.GIMxxx.Installer(),
            new Plugins.Sensors.O500.Installer(),
            new Plugins.Sensors.O200.Installer(),
            new Plugins.Sensors.AxMulti.Installer(),
            new Plugins.Sensors.OGxxx.Installer(),
            new Plugins.Sensors.OM60.Installer(),
            new Plugins.Sensors.OMxx.Installer(),
            new Plugins.Sensors.Minetro.Installer(),
            new Plugins.Sensors.OF10.Installer(),
            new Plugins.Sensors.R600V.Installer(),
            new Plugins.Sensors.HOGxxx.Installer(),
            new Plugins.AddOns.IoddExplorer.Installer(),
            new Plugins.Sensors.AxMvp.Installer(),
            new Plugins.Sensors.Selrivan.Installer(),
            new Plugins.Sensors.Conductivity.Installer(),
            new Plugins.Sensors.PTxx.Installer(),
            new Plugins.Sensors.SELTETOR.Installer(),
            new Plugins.Sensors.PP20x.Installer(),
            new Plugins.Sensors.DFON.Installer(),
            new Plugins.AddOns.Connectivity.Installer(),
            new Plugins.Sensors.Flex.Pressure.Installer(),
            new Plugins.Sensors.Flex.Temperature.Installer(),
            new Plugins.Sensors.CleverLevel.Installer(),
            new Plugins.Sensors.RR30.Installer(),
            new Plugins.Sensors.OE40.Installer(),
            new Plugins.Sensors.OTxxx.Installer(),
            new Plugins.Sensors.EBxxx.Installer(),
            new Plugins.Sensors.H501xx.Installer(),
        };
    }

    /// <summary>
    /// The container AppBootstrapper.Configure builds at start, with every plugin of the build
    /// through CreatePluginInstallers.
    /// </summary>
    public static IContainer Build(IPathConfiguration pathConfiguration, AppSettings appSettings)
    {
        return Build(pathConfiguration, appSettings, CreatePluginInstallers());
    }

    /// <summary>
    /// The container with the given plugins' installers.
    /// </summary>
    public static IContainer Build(IPathConfiguration pathConfiguration, AppSettings appSettings, IEnumerable<PluginInstaller> pluginInstallers)
    {
        // The code-page encodings (a Flex sensor's Windows-1252 texts), which .NET does not
        // provide by default, as the TMG server registers them.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        // Registrations only collect on the builder; apart from the instances registered directly,
        // nothing is constructed until the built container resolves it.
        var builder = new ContainerBuilder();

        // The one path configuration AppBootstrapper made: ResourceManager and ManualService take
        // it from the container, so every component sees the same folders.
        builder.RegisterInstance(pathConfiguration).As<IPathConfiguration>();
        // Registered only under its own type, which is what SoftwareInfo's constructor asks for.
        builder.RegisterInstance(appSettings).AsSelf();

        // The groups run in this order; a service registered in two of them resolves, when one
        // instance is asked for, to the later group's type.
        RegisterCaliburn(builder);
        // RegisterCommon also creates the data folder, which the plugin activation file made below
        // lives in.
        RegisterCommon(builder, pathConfiguration);
        RegisterLibraries(builder);
        RegisterVisuals(builder);
        builder.ConfigureBackend();
        RegisterServices(builder);
        RegisterScreens(builder);
        builder.RegisterModule<EventAggregationAutoSubscriptionModule>();

        // The installers leave a plugin out while the user has switched it off.
        var pluginActivationService = new PluginActivationService(
            new JsonFilePluginActivationStorage(Path.Combine(pathConfiguration.DataPath, InactivePluginsFileName)));
        // The container hands out this same object, so code that resolves IPluginActivationService
        // works on the instance, and the file, that the installers were given.
        builder.RegisterInstance(pluginActivationService).As<IPluginActivationService>();
        foreach (var installer in pluginInstallers)
        {
            // Set before the module is registered, so the installer has it whenever Autofac loads
            // the module.
            installer.PluginActivationService = pluginActivationService;
            builder.RegisterModule(installer);
        }

        // The caller owns the container: AppBootstrapper disposes it on exit, which also disposes
        // the disposable single instances the container made.
        return builder.Build();
    }

    // The services whose types are made of WPF types (windows, images, brushes) are registered as
    // functions, so that their types are loaded when they are first needed.
    private static void RegisterCaliburn(ContainerBuilder builder)
    {
        // One aggregator for the program: AppBootstrapper subscribes to it right after Build, so a
        // RequestShutdownEvent published by any component reaches its HandleAsync.
        builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
        // A single window manager; AppBootstrapper shows the unhandled-error dialog through the
        // same one.
        builder.Register<IWindowManager>(c => new WindowManager()).SingleInstance();
    }

    private static void RegisterCommon(ContainerBuilder builder, IPathConfiguration pathConfiguration)
    {
        // CreateDirectory does nothing when the folder exists; it runs before Build makes the
        // activation storage inside DataPath.
        Directory.CreateDirectory(pathConfiguration.DataPath);

        builder.RegisterType<CoreServices>().As<ICoreServices>().SingleInstance();
        builder.RegisterType<FeatureToggleProvider>().As<Common.Interfaces.IFeatureToggles>().SingleInstance();
        builder.RegisterType<ConfigNamingConvention>().As<IConfigNamingConvention>().SingleInstance();
        builder.RegisterType<ConfigurationService>().As<IConfigurationService>().SingleInstance();
        // The type names of configuration files are resolved as Json.NET does by default.
        builder.RegisterInstance(new Newtonsoft.Json.Serialization.DefaultSerializationBinder()).As<Newtonsoft.Json.Serialization.ISerializationBinder>();
        builder.RegisterType<NotificationService>().As<INotificationService>().SingleInstance();
        builder.RegisterType<NotificationHistory>().As<INotificationHistory>().SingleInstance();
        builder.RegisterType<TraceManager>().As<ITraceManager>().SingleInstance();
        builder.RegisterType<UserManagement>().As<IUserManagement>().SingleInstance();
        builder.RegisterType<DefaultPluginCategorizer>().As<IPluginCategorizer>().SingleInstance();
        builder.RegisterType<PluginTextProvider>().As<IPluginTextProvider>().SingleInstance();
        builder.RegisterType<Common.Services.Names.NameService>().As<Common.Services.Names.INameService>().SingleInstance();
        builder.RegisterType<DefaultSystemIdGenerator>().As<Common.Interfaces.ISystemIdGenerator>().SingleInstance();
        builder.RegisterType<ProcessRunner>().As<IProcessRunner>().SingleInstance();
        builder.RegisterType<NullLicenseValidator>().As<ILicenseValidator>().SingleInstance();

        // The plugins' update handlers are made with it at start, and hear of a failed update from then on.
        builder.RegisterType<Common.Devices.FirmwareUpdateManager>().As<Common.Devices.IFirmwareUpdateManager>().As<IStartableComponent>().SingleInstance();
        builder.RegisterType<DeviceModelManager>().As<IDeviceModelManager>().SingleInstance();
        builder.RegisterType<DeviceModelParametersUpdater>().As<IDeviceModelParametersUpdater>().SingleInstance();
        builder.RegisterType<VariableRestoreManager>().As<IVariableRestoreManager>().SingleInstance();
        builder.RegisterType<VariableSyncManager>().As<IVariableSyncManager>().SingleInstance();
        // AsImplementedInterfaces serves every interface the class has, so an interface added to
        // the class becomes a service here without a change to this line.
        builder.RegisterType<DeviceCommandFactory>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<BuilderContainerFactory>().As<IBuilderContainerFactory>().SingleInstance();
        builder.RegisterType<IoddLoader>().As<IIoddLoader>().SingleInstance();
        builder.RegisterType<IoddStandardValues>().As<IIoddStandardValues>().SingleInstance();
        // No standard unit definitions stand in the tree: the importer reads units without them.
        builder.RegisterType<Common.Import.IoLink.IoddImporter>().As<Common.Import.IoLink.IIoddImporter>()
            .WithParameter((p, c) => p.ParameterType == typeof(IIoddStandardUnits), (p, c) => null)
            .SingleInstance();
        // The installed IODDs are indexed in the background at start.
        builder.RegisterType<Common.Import.IoLink.IoddManager>().As<Common.Import.IoLink.IIoddManager>().As<IStartableComponent>().SingleInstance();
        // The IO-Link variable factory; the CANopen class of the same name is registered only
        // under its own type further down.
        builder.RegisterType<Common.Devices.IoLink.Variables.SensorVariableFactory>().As<Common.Devices.IoLink.Variables.ISensorVariableFactory>().SingleInstance();
        builder.RegisterType<DefaultSensorParameterManager>().As<ISensorParameterManager>().SingleInstance();
        // One instance answers both the IO-Link menu interface and the general device menu
        // interface.
        builder.RegisterType<IolDeviceMenuFactory>().As<IIolDeviceMenuFactory>().As<IDeviceMenuFactory>().SingleInstance();
        builder.RegisterType<DcpHandler>().As<IDcpHandler>().SingleInstance();
        builder.RegisterType<AuthenticationCredentialService>().As<IAuthenticationCredentialService>().SingleInstance();

        // The device manager connects what the plugins' device factories reach, through the
        // factory that makes a device of each kind of connection (IO-Link masters, CAN interfaces).
        // No IODD update tracking stands in the tree: the sensor factory takes none.
        builder.RegisterType<Common.Devices.DeviceManager>().As<Common.Devices.IDeviceManager>().SingleInstance();
        // The same single instance is also one of the IConnectedDeviceFactory entries; the
        // predicate hands null to any constructor parameter typed IIoddUpdateManager instead of
        // resolving one.
        builder.RegisterType<Common.Devices.IoLinkMasterFactory>().As<Common.Devices.IIoLinkMasterFactory>().As<Common.Devices.IConnectedDeviceFactory>()
            .WithParameter((p, c) => p.ParameterType == typeof(Common.Import.IoLink.IIoddUpdateManager), (p, c) => null)
            .SingleInstance();
        builder.RegisterType<Common.Devices.Can.CanInterfaceFactory>().As<Common.Devices.IConnectedDeviceFactory>().SingleInstance();
        // The third IConnectedDeviceFactory: an IEnumerable of them yields the IO-Link master, CAN
        // and SDL factories in that order, and a single resolve gets this one.
        builder.RegisterType<Common.Sdl.Devices.SdlInterfaceFactory>().As<Common.Devices.IConnectedDeviceFactory>().SingleInstance();
        // The connection history (kept in the configuration), and the search and connect of the
        // device factories' devices (Ethernet ones from the history where no adapter searches).
        builder.RegisterType<Common.Services.ConnectionHistory.ConnectionHistoryService>().As<Common.Services.ConnectionHistory.IConnectionHistoryService>().SingleInstance();
        builder.RegisterType<Common.Devices.EthernetHistoryConnectionHandler>().As<Common.Devices.IEthernetHistoryConnectionHandler>().SingleInstance();
        builder.RegisterType<Common.Devices.DeviceSearchHandler>().As<Common.Devices.IDeviceSearchHandler>().SingleInstance();
        builder.RegisterType<Common.Import.IoLink.IoddUpdateNotifier>().As<Common.Import.IoLink.IIoddUpdateNotifier>().SingleInstance();
        builder.RegisterType<Common.Signals.MetaDataBuilder>().As<Common.Signals.IMetaDataBuilder>().SingleInstance();
        builder.RegisterType<IolSensorIoddExtensionsFactory>().As<IIolSensorIoddExtensionsFactory>().SingleInstance();

        // The CANopen device layer: the device manager (one of the CAN device managers a channel
        // asks for its devices), the history of the nodes it connected, discovery and the services
        // of a node, and the description (EDS) import, which reads the files of the Eds folder
        // beside the program.
        builder.RegisterType<CanOpenDeviceManager>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<CanOpenDeviceDiscovery>().As<ICanOpenDeviceDiscovery>().SingleInstance();
        builder.RegisterType<Common.Devices.CanOpen.NodeHistory.NodeHistoryService>().As<Common.Devices.CanOpen.NodeHistory.INodeHistoryService>().SingleInstance();
        builder.RegisterType<CanOpenServiceFactory>().As<ICanOpenServiceFactory>().SingleInstance();
        builder.RegisterType<CanOpenNmtManager>().As<ICanOpenNmtManager>().SingleInstance();
        builder.RegisterType<SdoOperationFactory>().As<ISdoOperationFactory>().SingleInstance();
        builder.RegisterType<LatestEdsSelectionStrategy>().As<IEdsSelectionStrategy>().SingleInstance();
        // Registered only under its concrete type, which keeps it apart from the IO-Link
        // SensorVariableFactory that holds ISensorVariableFactory; a consumer has to name this
        // class.
        builder.RegisterType<Common.Devices.CanOpen.Variables.SensorVariableFactory>().AsSelf().SingleInstance();
        builder.RegisterType<Common.Signals.EdsSignalsFactory>().As<Common.Signals.IEdsSignalsFactory>().SingleInstance();
        builder.RegisterType<EdsManager>().As<IEdsManager>().SingleInstance();
        builder.RegisterType<EdsFilesProvider>().As<IEdsFilesProvider>().SingleInstance();
        // One parser instance serves both the description and the DCF interfaces.
        builder.RegisterType<DeviceDescriptionParser>().As<IDeviceDescriptionParser>().As<IDcfParser>().SingleInstance();
        builder.RegisterType<DescriptionFileInfoParser>().As<IDescriptionFileInfoParser>().SingleInstance();
        builder.RegisterType<DeviceInfoParser>().As<IDeviceInfoParser>().SingleInstance();
        builder.RegisterType<ObjectSectionParser>().As<IObjectSectionParser>().SingleInstance();
        builder.RegisterType<EdsObjectParser>().As<IEdsObjectParser>().SingleInstance();
        builder.RegisterType<DummyUsageParser>().As<IDummyUsageParser>().SingleInstance();
        builder.RegisterType<DcfFactory>().As<IDcfFactory>().SingleInstance();
        builder.RegisterType<Common.Utils.CrcToolInfo>().As<Common.Utils.ICrcToolInfo>().SingleInstance();
        // The device services the CANopen device models attach, one per model.
        builder.RegisterType<Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Implementations.DeviceNmtService>().AsSelf();
        // Without SingleInstance, Autofac makes a new service at each resolve, which is how each
        // model gets its own.
        builder.RegisterType<Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Implementations.DeviceEmcyService>().AsSelf();
        // The routine service the HOGxxx models (SDL sensors) attach.
        builder.RegisterType<Common.Sdl.SensorPlugin.DeviceLayer.DeviceModel.Services.DeviceRoutineService>().AsSelf();
    }

    private static void RegisterLibraries(ContainerBuilder builder)
    {
        // Ralrarex.Common.IoLink (the JSON integration of the Ethernet masters)
        builder.RegisterType<JsonIoLinkApiFactory>().As<IJsonIoLinkApiFactory>().SingleInstance();
        // Registered only as a start component: nothing can resolve it by its own type, and
        // AppBootstrapper.OnStartup starts it with the others.
        builder.RegisterType<PortsConfigurationProvider>().As<IStartableComponent>().SingleInstance();

        // Ralrarex.Common.Flex
        builder.RegisterType<FlexDeviceManager>().As<IFlexDeviceManager>().SingleInstance();
        // The Flex types register under all their interfaces, so each one serves whichever Flex
        // interfaces it implements.
        builder.RegisterType<Common.Flex.DeviceDescription.FddFileProvider>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Common.Flex.DeviceDescription.FddParser>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Common.Flex.DeviceDescription.FlexDescriptionManager>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Common.Flex.Protocol.FlexProtocolFactory>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<FlexFactorySelector>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling.FlexParameterValueChangeHandlerFactory>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling.FlexFactoryResetStrategyFactory>().AsImplementedInterfaces().SingleInstance();
        // Scans the Flex library for every concrete subclass of FlexSensorFactoryBase; a new one
        // there joins the IFlexSensorFactory list without a change here, while IsAbstract leaves
        // out the abstract base and interfaces.
        builder.RegisterAssemblyTypes(typeof(FlexSensorFactoryBase).Assembly)
            .Where(t => typeof(FlexSensorFactoryBase).IsAssignableFrom(t) && !t.IsAbstract)
            .As<IFlexSensorFactory>().SingleInstance();

        // Ralrarex.Common.J1939 (the device descriptions are read from the DBC and SPN folders)
        builder.RegisterType<J1939DeviceManager>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<J1939DeviceFactory>().As<IJ1939DeviceFactory>().SingleInstance();
        builder.RegisterType<J1939DescriptionParser>().As<IJ1939DescriptionParser>().SingleInstance();
        builder.RegisterType<DbcParser>().As<IDbcParser>().SingleInstance();
        builder.RegisterType<SpnFileParser>().As<ISpnFileParser>().SingleInstance();
        builder.RegisterType<DbcFilesProvider>().As<IDbcFilesProvider>().SingleInstance();
        builder.RegisterType<SpnProvider>().As<ISpnFileProvider>().SingleInstance();

        // The signals' samples are scheduled on the task pool.
        builder.RegisterInstance(TaskPoolScheduler.Default).As<IScheduler>();
    }

    private static void RegisterVisuals(ContainerBuilder builder)
    {
        builder.RegisterType<JsonFactory>().As<IHelpTipFactory>().SingleInstance();
        builder.RegisterType<HelpTipService>().As<Common.HelpTip.IHelpTipService>().SingleInstance();
        builder.RegisterType<HelpTipServiceAllocator>().As<IHelpTipServiceAllocator>().SingleInstance();
        // Registered under their own types only, so consumers take the class, not an interface.
        builder.RegisterType<VisualElementsStateHandler>().AsSelf().SingleInstance();
        builder.RegisterType<GroupStateHandler>().AsSelf().SingleInstance();
        builder.RegisterType<ItemSelectorNavigator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<ToastBarViewModel>().AsSelf().SingleInstance();
        builder.RegisterType<SelectedTabReminder>().As<ISelectedTabReminder>().SingleInstance();
        // The chart services register under every interface they implement, one instance each for
        // the whole program.
        builder.RegisterType<Visuals.ChartArea.Configuration.ChartConfigurationManager>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Visuals.ChartArea.Charts.ChartFactory>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Visuals.ChartArea.PersistentStorage.CsvChartDataStorage>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Visuals.ChartArea.ChartAreaFactory>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<MailToHelper>().As<IMailToHelper>().SingleInstance();
        builder.RegisterType<Visuals.Dialogs.FileSystemDialogFactory>().As<Visuals.Dialogs.IFileSystemDialogFactory>().SingleInstance();
        // A single instance made by a function, as with the window manager.
        builder.Register<IBusyIndicatorService>(c => new BusyIndicatorService()).SingleInstance();

        // The parameter tables and the sensor-plugin groups
        builder.RegisterType<PinningService>().As<IPinningService>().SingleInstance();
        builder.RegisterType<TreeViewExpansionReminder>().As<ITreeViewExpansionReminder>().SingleInstance();
        builder.RegisterType<ProcessDataItemGenerator>().As<IProcessDataItemGenerator>().SingleInstance();
        builder.RegisterType<GenericIoddViewModelHandler>().AsSelf().SingleInstance();
        builder.RegisterType<Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection.ParameterSectionFactory>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachBoxFactory>().AsImplementedInterfaces().SingleInstance();
        // The reset commands the parameter setup group offers when a plugin registers it with none of its own.
        builder.RegisterType<Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.DefaultResetSectionConfiguration>().As<Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.IResetSectionConfiguration>().SingleInstance();
    }

    private static void RegisterServices(ContainerBuilder builder)
    {
        // One instance: SoftwareInfo reads its assembly's file version once, when it is made, and
        // the feature configuration from the registered AppSettings at each call.
        builder.RegisterType<SoftwareInfo>().As<ISoftwareInfo>().SingleInstance();
        builder.RegisterType<BackendResolver>().As<Backend.Contracts.IBackendResolver>().SingleInstance();
        // Made by a function with the IPathConfiguration registered in Build, taken from the
        // resolving context c.
        builder.Register<Common.Resources.IResourceManager>(c => new ResourceManager(c.Resolve<IPathConfiguration>())).SingleInstance();
        builder.RegisterType<Services.Clipboard>().As<Common.Utils.IClipboard>().SingleInstance();
        builder.RegisterType<LinkService>().As<Common.Services.LinkService.ILinkService>().SingleInstance();
        builder.RegisterType<LorsavoUriService>().As<Common.Services.LorsavoUri.ILorsavoUriService>().SingleInstance();
        builder.Register<Common.Services.ManualService.IManualService>(c => new ManualService(c.Resolve<IPathConfiguration>())).SingleInstance();
        builder.Register<Visuals.Dialogs.ISaveFileSystemDialog>(c => new SaveFileSystemDialog()).SingleInstance();
        builder.RegisterType<FaqService>().As<Common.Services.FaqService.IFaqService>().SingleInstance();
        builder.RegisterType<NetworkStateService>().As<INetworkStateService>().SingleInstance();
        builder.RegisterType<PluginManager>().As<IPluginManager>().SingleInstance();
        builder.RegisterType<LastUsedPathsService>().As<ILastUsedPathsService>().SingleInstance();
        builder.RegisterType<SignalDayChanged>().As<Common.Utils.ISignalDayChanged>().SingleInstance();
        builder.RegisterType<UpdateService>().As<IUpdateService>().SingleInstance();
        builder.RegisterType<UserFeedbackService>().As<Common.Services.UserFeedback.IUserFeedbackService>().SingleInstance();
        builder.RegisterType<RegistrationService>().As<Common.Services.Registration.IRegistrationService>().SingleInstance();
        // LicenseInfos is built in the instance's initializer, so with one instance the list is
        // made once.
        builder.RegisterType<LicenseInfoSource>().As<ILicenseInfoSource>().SingleInstance();
        // Of the start components registered in this class, this one comes fourth, after the
        // firmware update manager, the IODD manager and the ports configuration provider;
        // OnStartup awaits each Start in turn, so it starts only after those three have.
        builder.RegisterType<AutomatedActionStarter>().As<IStartableComponent>().SingleInstance();

        // Sign-in: the stand-in of the sign-in service (which also hands the backend client its
        // token), and the offline login with the tokens of this machine.
        builder.RegisterType<LocalIdentityProvider>().AsSelf().As<IIdentityProvider>().As<Backend.Contracts.ITokenSource>().SingleInstance();
        // A second IIdentityProvider: a single resolve of the interface gets this offline provider
        // and an IEnumerable gets both, so the screens that want the local one receive it by its
        // own type, as RegisterScreens sets up.
        builder.RegisterType<OfflineIdentityProvider>().As<IIdentityProvider>().SingleInstance();
        builder.RegisterType<LoginProcessHandler>().As<ILoginProcessHandler>().SingleInstance();
        builder.RegisterType<OfflineTokenInfo>().As<IOfflineTokenInfo>().SingleInstance();
        builder.RegisterType<OfflineActivationChecker>().As<IOfflineActivationChecker>().SingleInstance();
        builder.RegisterType<OfflineLoginTokenVerifier>().As<IOfflineLoginTokenVerifier>().SingleInstance();
        builder.RegisterType<OfflineLoginService>().As<IOfflineLoginService>().SingleInstance();
        builder.RegisterType<OfflineAccountRequestService>().As<IOfflineAccountRequestService>().SingleInstance();
        // AsSelf lets AppBootstrapper.LoadPlugins resolve it by class for ActiveModules; as a
        // single instance it takes its module, page, document and group lists, sorted, when first
        // resolved, and keeps them.
        builder.RegisterType<ComponentManager>().AsSelf().As<IPageManager>().As<IDocumentManager>().SingleInstance();
        builder.RegisterType<ContextManager>().As<IContextManager>().SingleInstance();
        // A single instance, so the one dictionary of remembered pages serves ComponentManager for
        // the whole run.
        builder.RegisterType<PageSelectionReminder>().As<IPageSelectionReminder>().SingleInstance();
        builder.RegisterType<SideBarBottomItemFactory>().As<ISideBarBottomItemFactory>().SingleInstance();
        builder.RegisterType<RegistrationStepViewModelFactory>().As<IRegistrationStepViewModelFactory>().SingleInstance();
    }

    private static void RegisterScreens(ContainerBuilder builder)
    {
        // Only the program's own assembly is scanned; view models in plugin assemblies are not
        // registered by these rules.
        var assembly = typeof(ContainerConfiguration).Assembly;

        // The shell, the screens it shows and the dialogs, found by their kind so that each comes
        // in with its file.
        builder.RegisterAssemblyTypes(assembly).AssignableTo<IShell>().AsSelf().As<IShell>().SingleInstance();
        // Every type whose name ends in ScreenViewModel, made anew at each resolve. Both
        // parameters are matched by constructor parameter name: a constructor without them is
        // unaffected, and renaming refreshInterval or preferredIdentityProvider stops the value
        // from being supplied. A preferredIdentityProvider parameter typed IIdentityProvider thus
        // gets LocalIdentityProvider rather than the last-registered OfflineIdentityProvider.
        builder.RegisterAssemblyTypes(assembly)
            .Where(t => t.Name.EndsWith("ScreenViewModel"))
            .AsSelf()
            .WithParameter("refreshInterval", OfflineScreenRefreshInterval)
            .WithParameter((p, c) => p.Name == "preferredIdentityProvider", (p, c) => c.Resolve<LocalIdentityProvider>());
        // A type implementing one or more dialog interfaces is registered as itself and as each of
        // them, anew at each resolve; its other interfaces are not added.
        builder.RegisterAssemblyTypes(assembly)
            .Where(t => t.GetInterfaces().Any(IsDialogInterface))
            .AsSelf()
            .As(t => t.GetInterfaces().Where(IsDialogInterface));
        // Every about-dialog item of the assembly, so an IEnumerable of IAboutDialogItem yields
        // them all.
        builder.RegisterAssemblyTypes(assembly).AssignableTo<IAboutDialogItem>().AsSelf().As<IAboutDialogItem>();
        // Registered one by one; their names do not end in ScreenViewModel.
        builder.RegisterType<OfflineLoginViewModel>().AsSelf();
        builder.RegisterType<WelcomeDialogViewModel>().AsSelf();
        // Unlike the screens, the account view model is one instance for the program's life.
        builder.RegisterType<AccountViewModel>().AsSelf().SingleInstance();
    }

    /// <summary>
    /// The dialogs are fetched by their interfaces IAboutBoxDialog, IHelpContentDialog, ...
    /// </summary>
    private static bool IsDialogInterface(Type type)
    {
        // Matches interfaces in IShell's namespace whose names end in Dialog: IAboutBoxDialog
        // there matches, while a name ending in Dialogs, or the same name in another namespace,
        // does not. The comparison is case-sensitive.
        return type.Namespace == typeof(IShell).Namespace && type.Name.EndsWith("Dialog");
    }
}
