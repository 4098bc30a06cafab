using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Tests.Devices;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Tests.SensorPlugins
{
    /// <summary>
    /// The services the program's start registers for a sensor plugin's models (the device model
    /// manager with its builders and commands) and the plugin's own type provider, as its installer
    /// registers it. (The installer itself names the plugin's documents, which hold WPF values.)
    /// </summary>
    internal static class PluginServices
    {
        public static IContainer Create(SensorOnStandIn setup, IDeviceModelTypeProvider typeProvider)
        {
            var services = new ContainerBuilder();
            services.RegisterInstance(new NotificationService(new EventAggregator())).As<INotificationService>();
            services.RegisterInstance(setup.SyncManager).As<IVariableSyncManager>().ExternallyOwned();
            services.RegisterType<DeviceCommandFactory>().AsImplementedInterfaces();
            services.RegisterType<BuilderContainerFactory>().As<IBuilderContainerFactory>();
            services.RegisterType<DeviceModelManager>().As<IDeviceModelManager>().SingleInstance();
            services.RegisterInstance(typeProvider).As<IDeviceModelTypeProvider>();
            return services.Build();
        }

        /// <summary>
        /// Shows a group as the page does: the selected sensor handed in, the group activated, the
        /// values read.
        /// </summary>
        public static async Task<T> Show<T>(T group, SensorOnStandIn setup) where T : IGroupContentViewModel
        {
            group.UpdateCurrentItem(new Selected(setup.Sensor));
            await ((IActivate)group).ActivateAsync();
            await setup.SyncEngine.TriggerUpdate();
            return group;
        }

        private sealed class Selected(object itemModel) : IItemModelContainer
        {
            public object ItemModel { get; } = itemModel;
        }
    }
}
