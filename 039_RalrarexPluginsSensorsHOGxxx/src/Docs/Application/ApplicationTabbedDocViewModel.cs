/*
 * Defines the application tab for device documents, titled from DocTitles.Application and sorted
 * at index 2, which attaches only to a DevicePage whose model is an SdlSensor that does not report
 * zero switches.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Sdl.Devices;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Application
{
    public class ApplicationTabbedDocViewModel : TabbedDeviceDocViewModelBase<HOGxxxDeviceModelBase>, IDependOnItemAndModel
    {
        public ApplicationTabbedDocViewModel(
            IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Application;
        }

        public override int SortingIndex => 2;

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (!(itemModel is SdlSensor sdlSensor))
            {
                return false;
            }

            var switchChannelCounter = sdlSensor.GetVariable<IUIntegerSensorVariable>("SDL_DID_NO_OF_SWITCHES", 0);

            // A missing switch-count variable still counts as attached, so only an explicit value
            // of 0 hides the tab; for example a value of 2 attaches it, and any item that is not a
            // DevicePage is rejected.
            return item is DevicePage ? switchChannelCounter == null || switchChannelCounter.Value != 0 : false;
        }
    }
}
