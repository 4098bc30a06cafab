/*
 * Shared base for the calculated pressure range parameters. The constructor replaces the wrapped
 * float parameter's scaled-value and unit delegates, so subclasses only choose the raw integer
 * parameter. The unit is read from PressureUnitParameter, which every subclass builder must
 * register as a source together with PressureCoefficientParameter.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public abstract class CalculatedOutputParameterBase : CalculatedFloatParameterDecoratorBase
{
	protected CalculatedOutputParameterBase(CalculatedFloatParameter parameter)
		: base((CalculatedFloatParameter)parameter)
	{
		parameter.CalcScaledValueFunc = CalcScaledValueFunc;
		parameter.CalcUnitFunc = CalcUnitFunc;
	}

	/// <summary>
	/// Subclasses return the raw long parameter whose value gets scaled.
	/// </summary>
	public abstract ILongParameter GetDependentParameter();

	private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
	{
		return GetSourceParameter<PressureUnitParameter>().Unit;
	}

	private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
	{
		ILongParameter dependentParameter = GetDependentParameter();
		PressureCoefficientParameter sourceParameter = GetSourceParameter<PressureCoefficientParameter>();
		// For example, a raw value of 250 with a scaling factor of 0.1 yields 25 in the selected
		// unit.
		return dependentParameter.Value * PbsnPressureParameterUtils.GetScalingFactor(GetSourceParameter<PressureUnitParameter>(), sourceParameter);
	}
}
