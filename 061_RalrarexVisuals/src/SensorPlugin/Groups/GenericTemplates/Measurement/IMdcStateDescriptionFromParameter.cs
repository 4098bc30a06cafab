/*
 * A state description that is given its device model through AssignDeviceModel.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement
{
    public interface IMdcStateDescriptionFromParameter : IMdcStateDescription
    {
        void AssignDeviceModel(IDeviceModel deviceModel);
    }
}
