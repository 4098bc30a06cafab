/*
 * Input/output tab inside the parametrization document. It is offered only when the item's O200
 * device model reports a second digital output.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs.InputOutput
{
    public sealed class InputOutputParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<O200DeviceModelBase>, IDependOnItemAndModel
    {
        #region Construction

        public InputOutputParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.InputOutput;
        }

        #endregion

        #region Overrides

        public override int SortingIndex => 1;

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // Item models that are not IO-Link sensors are rejected before any device model
            // lookup.
            if (!(itemModel is IIoLinkSensor ioLinkSensor))
            {
                return false;
            }

            // Both conditions must hold. The lookup may give null, and `is true` turns that null
            // into false instead of throwing.
            return item is ParametrizationTabbedDocViewModel && GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() is true;
        }

        #endregion
    }
}
