using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.H501xx;
using Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Parametrization;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.SensorPlugin;
using Xunit;

namespace Ralrarex.Tests.SensorPlugins
{
    /// <summary>
    /// The H501xx hubs' input group (part 038) on the sensor of the master stand-in: one section a
    /// connector, its pin 4 channel always and its pin 2 channel only where the model attaches it
    /// (the M12 hubs). The plugin's models also attach long parameters with states (WPF colours), so
    /// these models attach the inversion switches alone, as the plugin's bases attach them, on the
    /// test device's boolean variable (an IO-Link sensor here has no variable of a record element).
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class H501xxGroupTests
    {
        public class Mvp8Inputs(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : H501xxDeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            public override string HubTitle => "MVP8";

            protected override void AttachSignals()
            {
            }

            protected void Attach<T>() where T : IDeviceParameter => AttachParameter<T>().WithVariableId("V_Enable").WithSubIndex(0);

            protected override void AttachParameters()
            {
                Attach<InvertInputLogicParameter1>();
                Attach<InvertInputLogicParameter3>();
                Attach<InvertInputLogicParameter5>();
                Attach<InvertInputLogicParameter7>();
                Attach<InvertInputLogicParameter9>();
                Attach<InvertInputLogicParameter11>();
                Attach<InvertInputLogicParameter13>();
                Attach<InvertInputLogicParameter15>();
            }
        }

        public class Mvp12Inputs(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : Mvp8Inputs(sensor, syncManager, commandFactory, builderContainer)
        {
            protected override void AttachParameters()
            {
                base.AttachParameters();
                Attach<InvertInputLogicParameter2>();
                Attach<InvertInputLogicParameter4>();
                Attach<InvertInputLogicParameter6>();
                Attach<InvertInputLogicParameter8>();
                Attach<InvertInputLogicParameter10>();
                Attach<InvertInputLogicParameter12>();
                Attach<InvertInputLogicParameter14>();
                Attach<InvertInputLogicParameter16>();
            }
        }

        [Theory]
        [InlineData(typeof(Mvp8Inputs), 1)]
        [InlineData(typeof(Mvp12Inputs), 2)]
        public async Task The_input_group_shows_a_connectors_pin_2_channel_only_where_the_hub_has_one(System.Type model, int channels)
        {
            using var setup = new SensorOnStandIn();
            using var services = DeviceModelTests.CreateServices(setup, model);
            var group = new InvertInputLogicGroupViewModel(services.Resolve<IDeviceModelManager>());
            group.UpdateCurrentItem(new Selected(setup.Sensor));
            await ((IActivate)group).ActivateAsync();

            var sections = group.DeviceGroupComponentContainers.Select(section => (section.DisplayName, section.DeviceGroupComponents.Count));

            Assert.Equal(Enumerable.Range(0, 8).Select(connector => ($"X{connector}", channels)), sections);
        }
    }
}
