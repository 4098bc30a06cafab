using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Visuals.Utils;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    /// <summary>
    /// Raw data document of the IO-Link and CANopen raw data pages: one panel reads and one writes
    /// a parameter by index and sub-index, over the IO-Link sensor's port (ISDU) or the CANopen
    /// device's SDO service. Its side groups are the direct parameter page (IO-Link), the emergency
    /// messages and the sync generation (CANopen).
    /// </summary>
    public class SensorGenericViewModel : DocViewModelBase
    {
        private readonly IResourceManager _resourceManager;

        private ReadWriteParameterViewModel _readParameterViewModel;

        private ReadWriteParameterViewModel _writeParameterViewModel;

        public SensorGenericViewModel(IResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
            DisplayName = "Raw Data";
        }

        public ReadWriteParameterViewModel ReadParameterViewModel
        {
            get => _readParameterViewModel;
            private set => Set(ref _readParameterViewModel, value);
        }

        public ReadWriteParameterViewModel WriteParameterViewModel
        {
            get => _writeParameterViewModel;
            private set => Set(ref _writeParameterViewModel, value);
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SensorGenericPage || item is CanOpenDeviceRawDataPage;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            IParameterAccessor accessor = item?.ItemModel switch
            {
                IIoLinkSensor sensor => new IoLinkParameterAccessor(sensor.Port.PortApi),
                CanOpenDevice device => new CanOpenParameterAccessor(device.SdoService),
                _ => null
            };

            if (accessor == null)
            {
                return;
            }

            // Both protocols address a parameter by a 16-bit index and an 8-bit sub-index, in hex.
            var indexHandler = new UIntegerInputHandler(16, UIntegerInputHandler.NumberInputStyle.Hex);
            var subIndexHandler = new UIntegerInputHandler(8, UIntegerInputHandler.NumberInputStyle.Hex);

            ReadParameterViewModel = new ReadWriteParameterViewModel(OperationType.Read,
                _resourceManager.GetResource<Geometry>("GUpload"), accessor, indexHandler, subIndexHandler, _resourceManager);
            WriteParameterViewModel = new ReadWriteParameterViewModel(OperationType.Write,
                _resourceManager.GetResource<Geometry>("GDownload"), accessor, indexHandler, subIndexHandler, _resourceManager);
        }
    }
}
