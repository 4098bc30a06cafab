/*
 * Registers the connectivity dashboard's services with an Autofac ContainerBuilder. It covers the
 * core managers and factories as shared single instances, every migration type found in this
 * assembly, one TypedIndicatorFactory per indicator view model, help tip storage, two JSON
 * configuration error handlers, and the resource and signal source providers. Load must run on the
 * builder before the container is built. Several registrations share the services
 * ITypedIndicatorFactory, IConfigurationErrorHandler and ISignalSourcesProvider, so each of these
 * can be resolved as a collection. Adding an indicator or a signal source therefore means adding
 * one more line of the same form.
 */
using Autofac;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Configuration.Migrations;
using Ralrarex.Common.HelpTip.Storage;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Configuration;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.CanOpen;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.IoLink;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.J1939;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanReadOnly;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CheckBox;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CircularGauge;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomImage;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomText;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.HexView;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.LinearGauge;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Numeric;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ProductPicture;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.RangeStateIndicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ToggleSwitchIndicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository.Migrations;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard
{
    public static class Installer
    {
        /// <summary>
        /// Only adds registrations to the given builder and builds nothing, so the caller still
        /// owns the builder and decides when the container is built.
        /// </summary>
        public static void Load(ContainerBuilder builder)
        {
            // SingleInstance gives one shared object per container, so every consumer of these
            // services sees the same state.
            builder.RegisterType<DashboardColors>().As<IDashboardColors>().SingleInstance();
            builder.RegisterType<TileColorSource>().As<ITileColorSource>().SingleInstance();
            builder.RegisterType<DashboardManager>().As<IDashboardManager>().SingleInstance();
            builder.RegisterType<TreeSourceCollectionFactory>().As<ITreeSourceCollectionFactory>().SingleInstance();
            builder.RegisterType<IndicatorManager>().As<IIndicatorManager>().SingleInstance();
            builder.RegisterType<DashboardRepositoryFactory>().As<IDashboardRepositoryFactory>().SingleInstance();
            builder.RegisterType<DashboardViewModelFactory>().As<IDashboardViewModelFactory>().SingleInstance();
            builder.RegisterType<TileViewModelFactory>().As<ITileViewModelFactory>().SingleInstance();
            // Types are matched by the simple interface name "IMigration", so an interface with
            // that name in any namespace qualifies. Each match is exposed as IMigration and kept
            // as one shared instance.
            builder.RegisterAssemblyTypes(typeof (Installer).Assembly)
                .Where(t => Enumerable.Any<Type>(t.GetInterfaces(), i => i.Name == "IMigration"))
                .As<IMigration>()
                .SingleInstance();
            builder.Register(c => new TypedIndicatorFactory(typeof (NumericIndicatorViewModel), p => new NumericIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (BooleanStateIndicatorViewModel), p => new BooleanStateIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (CircularGaugeIndicatorViewModel), p => new CircularGaugeIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (LinearGaugeIndicatorViewModel), p => new LinearGaugeIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (BooleanReadonlyIndicatorViewModel), p => new BooleanReadonlyIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (CheckBoxIndicatorViewModel), p => new CheckBoxIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (HexViewIndicatorViewModel), p => new HexViewIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            // IODD parameters get two factories, one for the general view model and one for the
            // numeric read-only variant, as separate entries in the collection.
            builder.Register(c => new TypedIndicatorFactory(typeof (IoddParameterIndicatorViewModel), p => new IoddParameterIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (NumericReadOnlyIoddParameterIndicatorViewModel), p => new NumericReadOnlyIoddParameterIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (ChartIndicatorViewModel), p => new ChartIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (RangeStateIndicatorViewModel), p => new RangeStateIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (SparklineIndicatorViewModel), p => new SparklineIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (ToggleSwitchIndicatorViewModel), p => new ToggleSwitchIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (CustomTextIndicatorViewModel), p => new CustomTextIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (CustomImageIndicatorViewModel), p => new CustomImageIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            builder.Register(c => new TypedIndicatorFactory(typeof (ProductPictureIndicatorViewModel), p => new ProductPictureIndicatorViewModel(p))).As<ITypedIndicatorFactory>();
            // No IODD standard unit definitions stand in the tree: the factory is given none, as the
            // start gives the IODD importer none.
            builder.RegisterType<SignalMetaDataFactory>().As<ISignalMetaDataFactory>()
                .WithParameter((p, c) => p.ParameterType == typeof(Common.Import.IoLink.Definitions.IIoddStandardUnits), (p, c) => null)
                .SingleInstance();
            // These two view model factories are shared single instances, like the managers
            // registered above.
            builder.RegisterType<IndicatorViewModelFactory>().As<IIndicatorViewModelFactory>().SingleInstance();
            builder.RegisterType<IndicatorSelectionViewModelFactory>().As<IIndicatorSelectionViewModelFactory>().SingleInstance();
            // The values "Dashboard" and the tooltip folder are bound by constructor parameter
            // name. Renaming the id or path parameter of HelpTipStorage would leave them
            // unmatched. The folder is built under PathConfiguration.PluginFolder with a
            // backslash-separated relative path.
            builder.RegisterType<HelpTipStorage>().As<IHelpTipStorage>()
                .WithParameter("id", "Dashboard")
                .WithParameter("path", Path.Combine(PathConfiguration.PluginFolder, "AddOns\\Connectivity\\Help\\Tooltips")).SingleInstance();
            // Json.NET reports deserialization errors for ConfigContainer<DashboardConfiguration>
            // to this handler. Setting Handled to true makes it skip the error and carry on.
            builder.RegisterInstance<ConfigurationErrorHandler>(new ConfigurationErrorHandler(typeof (ConfigContainer<DashboardConfiguration>), (Action<object, ErrorContext>) ((o, context) =>
            {
                // An error is swallowed only when the container's ConfigurationClassHashCode
                // equals the SourceTypeHash of DashboardLayoutToGridMigration. Any other object or
                // hash returns early and leaves the error unhandled. A new migration instance is
                // created on each call just to read that hash.
                if (!(o is ConfigContainer<DashboardConfiguration> configContainer) || configContainer.ConfigurationClassHashCode != new DashboardLayoutToGridMigration().SourceTypeHash)
                    return;
                context.Handled = true;
            }))).As<IConfigurationErrorHandler>();
            // This second handler is registered under the same IConfigurationErrorHandler service,
            // so both are available together.
            builder.RegisterInstance<ConfigurationErrorHandler>(new ConfigurationErrorHandler(typeof(IndicatorPersistentData), (Action<object, ErrorContext>)((o, context) =>
             {
                 // Every error whose object is an IndicatorPersistentData is marked handled,
                 // whatever the error. Objects of any other kind fall through unhandled.
                 if (!(o is IndicatorPersistentData))
                 {
                     return;
                 }

                 context.Handled = true;
             }))).As<IConfigurationErrorHandler>();
            builder.RegisterType<DefaultDashboardProvider>().As<IDefaultDashboardProvider>().SingleInstance();
            // No SingleInstance here, so each resolve of IResourceProvider builds a new
            // DashboardResources.
            builder.RegisterType<DashboardResources>().As<IResourceProvider>();
            // The EDS, DBC and IODD providers all share the ISignalSourcesProvider service, so a
            // consumer resolving the collection receives all three.
            builder.RegisterType<EdsSignalSourcesProvider>().As<ISignalSourcesProvider>().SingleInstance();
            builder.RegisterType<DbcSignalSourcesProvider>().As<ISignalSourcesProvider>().SingleInstance();
            builder.RegisterType<IoddSignalSourcesProvider>().As<ISignalSourcesProvider>().SingleInstance();
            // The value 75 is bound to the constructor parameter named matchPercentageThreshold.
            // Renaming that parameter would break the binding.
            builder.RegisterType<InactiveSourceTilesMapperFactory>()
                .WithParameter("matchPercentageThreshold", 75)
                .As<IInactiveSourceTilesMapperFactory>()
                .SingleInstance();
        }
    }
}
