/*
 * Defines lower warning threshold parameters for the channels X0, X1 and X2. All three share the
 * variable id "V_LowerWarningTreshold" and the title "Min. temperature", and differ only in their
 * sub-index. Each is a long-valued parameter built through its own static GetBuilder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;
public class LowerWarningThresholdX0Parameter : LongParameterDecoratorBase, ILowerWarningThresholdX0Parameter
{
	public LowerWarningThresholdX0Parameter(LongParameter parameter) : base(parameter)
	{
	}

	/// <summary>
	/// Sub-index 1 selects the X0 entry, so each channel's sub-index is its channel number plus
	/// one. Reusing a sub-index would bind two classes to the same entry.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<LowerWarningThresholdX0Parameter>()
            .WithVariableId("V_LowerWarningTreshold")
			.WithTitle("Min. temperature")
			.WithSubIndex(1);
	}
}

public class LowerWarningThresholdX1Parameter : LongParameterDecoratorBase, ILowerWarningThresholdX1Parameter
{
    public LowerWarningThresholdX1Parameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Channel X1 reads sub-index 2 of the shared variable.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<LowerWarningThresholdX1Parameter>()
            .WithVariableId("V_LowerWarningTreshold")
            .WithTitle("Min. temperature")
            .WithSubIndex(2);
    }
}

public class LowerWarningThresholdX2Parameter : LongParameterDecoratorBase, ILowerWarningThresholdX2Parameter
{
    public LowerWarningThresholdX2Parameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Channel X2 reads sub-index 3 of the shared variable.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<LowerWarningThresholdX2Parameter>()
            .WithVariableId("V_LowerWarningTreshold")
            .WithTitle("Min. temperature")
            .WithSubIndex(3);
    }
}
