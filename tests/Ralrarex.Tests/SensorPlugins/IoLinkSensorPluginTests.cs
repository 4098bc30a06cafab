using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.AxMulti;
using Ralrarex.Plugins.Sensors.AxMvp;
using Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane;
using Ralrarex.Plugins.Sensors.Conductivity;
using Ralrarex.Plugins.Sensors.EBxxx;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Plugins.Sensors.H501xx;
using Ralrarex.Plugins.Sensors.Minetro;
using Ralrarex.Plugins.Sensors.OM60;
using Ralrarex.Plugins.Sensors.OMxx;
using Ralrarex.Plugins.Sensors.PADxx;
using Ralrarex.Plugins.Sensors.PF20x;
using Ralrarex.Plugins.Sensors.PLPxx;
using Ralrarex.Plugins.Sensors.Pxxx;
using Ralrarex.Plugins.Sensors.ULxx;
using Ralrarex.Plugins.Sensors.Uxxx;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U300;
using Ralrarex.Plugins.Sensors.O200;
using Ralrarex.Plugins.Sensors.OE40;
using Ralrarex.Plugins.Sensors.OF10;
using Ralrarex.Plugins.Sensors.OTxxx;
using Ralrarex.Plugins.Sensors.RR30;
using Ralrarex.Plugins.Sensors.RR30.Additions.MDC;
using Ralrarex.Plugins.Sensors.SELTETOR;
using Ralrarex.Plugins.Sensors.Selrivan;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.Ui;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Xunit;

namespace Ralrarex.Tests.SensorPlugins
{
    /// <summary>
    /// The IO-Link sensor plugins (AxMulti, AxMvp, Conductivity, EBxxx, H501xx, SELTETOR,
    /// Selrivan, O200, OE40, OTxxx, OF10, RR30, OM60, OMxx, Minetro, PADxx, PF20x, PLPxx, Pxxx,
    /// ULxx, Uxxx) in the start's container: a sensor on the master stand-in with the identity a
    /// plugin's type provider names has that plugin's device model, and no other plugin's; one that
    /// no plugin names has none. Their models cannot be
    /// built here (their device states hold WPF colours): the rest is followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class IoLinkSensorPluginTests
    {
        /// <summary>
        /// Registers the plugins' type providers as their installers do (the installers themselves
        /// name WPF-bound documents and cannot load here).
        /// </summary>
        private sealed class TypeProviders : SensorPluginInstaller
        {
            protected override void Load(ContainerBuilder builder)
            {
                RegisterDeviceModelTypeProvider<AxMultiDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<AxMvpDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<ConductivityDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<EBxxxDeviceModelTypeProvider>(builder);
                RegisterPluginTexts<EBxxxPluginTexts>(builder);
                RegisterDeviceModelTypeProvider<H501XxDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<SELTETORDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<SelrivanDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<O200DeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<OE40DeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<OTxxxDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<OF10DeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<RR30DeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<OM60DeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<OMxxDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<MinetroDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<PADxxDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<PF20XDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<PlPxxDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<PxxxDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<ULxxDeviceModelTypeProvider>(builder);
                RegisterDeviceModelTypeProvider<UxxxDeviceModelTypeProvider>(builder);
            }
        }

        [Theory]
        [InlineData(350, 101029, typeof(AxMultiDeviceModel101029))]
        [InlineData(303, 786453, typeof(AxMvpDeviceModel786453))]
        [InlineData(350, 1021, typeof(ConductivityDeviceModel1021))]
        [InlineData(350, 40013, typeof(EBxxxDeviceModel40013))]
        [InlineData(350, 101021, typeof(H501xxDeviceModel101021))]
        [InlineData(350, 60007, typeof(SELTETORDeviceModel60007))]
        [InlineData(350, 2011, typeof(SelrivanDeviceModel2011))]
        [InlineData(350, 8201, typeof(O200DeviceModel221))]
        [InlineData(350, 651, typeof(OE40DeviceModel651))]
        [InlineData(350, 251, typeof(OTxxxId251DeviceModel))]
        [InlineData(350, 101017, typeof(OF10DeviceModel101017))]
        [InlineData(350, 5001, typeof(RR30DeviceModel5001))]
        [InlineData(350, 0x0321, typeof(OM60VoltageDeviceModel))]
        [InlineData(350, 621, typeof(OMxxAmpereOutputDeviceModel))]
        [InlineData(350, 0x1ff, typeof(MinetroDeviceModel511))]
        [InlineData(350, 1013, typeof(PADxxDeviceModel1013))]
        [InlineData(350, 100002, typeof(PF20xDeviceModel100002))]
        [InlineData(350, 1005, typeof(PLPxxDeviceModel1005))]
        [InlineData(350, 1025, typeof(PT55xDeviceModel1025))]
        [InlineData(350, 101015, typeof(ULxxDeviceModel101015))]
        [InlineData(350, 3021, typeof(UxxxDeviceModel3021))]
        [InlineData(350, 5002, null)]
        public void A_sensor_has_the_model_of_the_plugin_that_names_its_identity_and_no_other(int vendorId, int deviceId, Type model)
        {
            using var container = StartTests.BuildContainer(null, new TypeProviders());
            using var setup = new SensorOnStandIn(vendorId, deviceId);

            AssertModel(container, setup.Sensor, model);
        }

        /// <summary>
        /// The container's type providers name the model for the sensor and no other (none when
        /// null), and its model manager has a model for it exactly then.
        /// </summary>
        internal static void AssertModel(IContainer container, ISensor sensor, Type model)
        {
            var models = container.Resolve<IEnumerable<IDeviceModelTypeProvider>>()
                .Select(provider => provider.GetDeviceModelType(sensor)).Where(type => type != null).Distinct();

            Assert.Equal(model == null ? Array.Empty<Type>() : new[] { model }, models);
            Assert.Equal(model != null, container.Resolve<IDeviceModelManager>().ExistsDeviceModelFor<IDeviceModel>(sensor));
        }

        /// <summary>
        /// The device page titles an EBxxx encoder's sidebar by its device id (40005 is an EB260, the
        /// default an EB200).
        /// </summary>
        [Fact]
        public void The_EBxxx_sidebar_title_names_the_encoder_its_device_id_stands_for()
        {
            using var container = StartTests.BuildContainer(null, new TypeProviders());
            var texts = container.Resolve<IPluginTextProvider>().TextsFor<EBxxxDeviceModelBase>();

            foreach (var (deviceId, title) in new[] { (40005, "EB260 Add-on"), (40002, "EB200 Add-on") })
            {
                using var setup = new SensorOnStandIn(350, deviceId);
                Assert.Equal(title, texts.GetSidebarTitle(setup.Sensor));
            }
        }

        /// <summary>
        /// The EBxxx temperature alarm's lower and upper limits, two sub-indices of one variable,
        /// show the same unit.
        /// </summary>
        [Fact]
        public void The_EBxxx_lower_and_upper_temperature_alarm_limits_are_both_in_celsius()
        {
            var lower = (IFloatParameter)MinTemperatureSettingsParameter.GetBuilder().Build(null);
            var upper = (IFloatParameter)MaxTemperatureSettingsParameter.GetBuilder().Build(null);

            Assert.Equal((Unit.Celsius, Unit.Celsius), (lower.Unit, upper.Unit));
        }

        /// <summary>
        /// The CleverLevel output current gauge maps a measurement of 50 percent onto 4 to 20 mA:
        /// 12 mA before any zoom is known, 13.6 mA with the device's raw zoom 200 to 700 (tenths of
        /// a percent).
        /// </summary>
        [Fact]
        public void The_CleverLevel_output_current_follows_the_measurement_within_the_zoom_window()
        {
            var calculator = new AnalogOutputCalculator(4, 20);

            calculator.SetLastMeasurementValue(50);
            Assert.Equal(12, calculator.ScaledValueHandler.GetValue(), 3);

            calculator.SetZoom(200, 700);
            Assert.Equal(13.6, calculator.ScaledValueHandler.GetValue(), 3);
        }

        /// <summary>
        /// An RR30 distance in metres beyond its model's range (raw millimetres: 18 m for the 5009,
        /// 80 m for the 5007) shows as NaN, each model with its own range.
        /// </summary>
        [Fact]
        public void An_RR30_distance_beyond_the_range_of_its_own_model_is_NaN()
        {
            var singlePeak = new SinglePeakRange(100, 18_000);
            var doublePeak = new DoublePeakRange(300, 80_000);

            Assert.True(double.IsNaN(singlePeak.Cut(20.5)));
            Assert.Equal(17.5, singlePeak.Cut(17.5));
            Assert.True(double.IsNaN(doublePeak.Cut(85.0)));
            Assert.Equal(79.5, doublePeak.Cut(79.5));
        }

        /// <summary>
        /// The main screen offers a sub document that depends on item and model on the tab its own
        /// rule names: the PP20x data acquisition document on the PP20x monitoring tab.
        /// </summary>
        [Fact]
        public void The_PP20x_monitoring_tab_offers_its_data_acquisition_document()
        {
            var monitoring = new Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.MonitoringTabbedDocViewModel(null);
            var dataAcquisition = new Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.DataAcquisitionMonitoringDocViewModel(null, null);
            var documents = new Ralrarex.Ui.ComponentManager([], [], [monitoring, dataAcquisition], [], null);

            Assert.Equal([dataAcquisition], documents.GetSubDocsOnTabbedDoc(monitoring, new object()));
        }

        /// <summary>
        /// The ULxx switching signal channel group, built with the values its installer hands in,
        /// shows beside the ULxx documents and not beside another device's (the PP20x data acquisition
        /// document).
        /// </summary>
        [Fact]
        public void The_ULxx_switching_channel_group_stays_off_another_devices_document()
        {
            using var container = StartTests.BuildContainer();
            var handedIn = container.ComponentRegistry.Registrations.Select(r => r.Activator)
                .OfType<Autofac.Core.Activators.Reflection.ReflectionActivator>()
                .Select(a => StartTests.HandedIn(a).ToDictionary(p => p.Name, p => p.Value))
                .Single(values => values.TryGetValue("sscHelpIdSet", out var set) && set is SscHelpIdSet { SwitchModes: "ULxx.SwitchingModes" });
            var group = new SscConfigurationGroupViewModel(null, (IEnumerable<Type>)handedIn["associatedDocTypes"], null, null, null, (SscType)handedIn["sscType"]);

            Assert.True(group.IsGroupAssociatedWith(null, new Ralrarex.Plugins.Sensors.ULxx.Docs.MonitoringDocViewModel(null)));
            Assert.False(group.IsGroupAssociatedWith(null, new Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.DataAcquisitionMonitoringDocViewModel(null, null)));
        }

        private sealed class SinglePeakRange(long min, long max) : SinglePeakMDCAddition(min, max)
        {
            public double Cut(double scaledDistance) => SetScaledDistanceValueToNaNFunc(scaledDistance);
        }

        private sealed class DoublePeakRange(long min, long max) : DoublePeakMDCAddition(min, max)
        {
            public double Cut(double scaledDistance) => SetScaledDistanceValueToNaNFunc(scaledDistance);
        }
    }
}
