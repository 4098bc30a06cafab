/*
 * Opens a teach box for a device model and channel type under a parent screen, with optional hint
 * text collections.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox
{
    public interface ITeachBoxFactory
    {
        void OpenTeachBoxFor(IDeactivate parent, IDeviceModel deviceModel, SscType sscType, HintTextCollections hintTextCollections = null);
    }
}
