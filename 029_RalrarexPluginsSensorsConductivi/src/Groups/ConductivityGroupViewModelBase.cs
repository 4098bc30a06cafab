/*
 * Shared base for conductivity device groups. It passes the device model manager up to a group
 * base typed on ConductivityDeviceModelBase, and lets subclasses fetch range visibility
 * conditions.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups;

public abstract class ConductivityGroupViewModelBase : DeviceGroupBaseViewModel<ConductivityDeviceModelBase>
{
	protected ConductivityGroupViewModelBase(IDeviceModelManager deviceModelManager)
		: base(deviceModelManager)
	{
	}

	protected IVisibilityCondition GetRangeVisCondition(ForceSelectionRangeParameter.States state)
	{
		// Delegates to DeviceModel, so the result depends on whichever device model the base class
		// currently holds.
		return DeviceModel.GetRangeVisCondition(state);
	}
}
