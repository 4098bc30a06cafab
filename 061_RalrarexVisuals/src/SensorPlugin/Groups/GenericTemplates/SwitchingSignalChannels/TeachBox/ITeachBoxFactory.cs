/*
 * Opens a teach box asynchronously for one SSC type of a device model, under a Caliburn.Micro
 * deactivatable parent, with optional hint text collections defaulting to null.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;

public interface ITeachBoxFactory {
    Task OpenTeachBoxFor(IDeactivate parent, IDeviceModel deviceModel, SscType sscType, HintTextCollections hintTextCollections = null);
}
