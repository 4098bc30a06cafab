/*
 * Defines long-valued device parameters for the EBxxx sensor plugin, each a decorator over a
 * LongParameter that adds a marker interface. Every concrete class has a static GetBuilder that
 * binds it to a variable id and sub-index, so several parameters can share one variable, such as
 * the startup settings at sub-indices 3 and 4. The two abstract bases have no builder, and the
 * hold-state base supplies a fixed Low/High state list for its subclasses.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class PolesPerRevolutionParameter : LongParameterDecoratorBase, IPolesPerRevolutionParameter
{
    #region Constructor

    public PolesPerRevolutionParameter(LongParameter parameter) : base(parameter)
    {
    }

    #endregion

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 1 picks a single entry within V_ScaleSettings rather than the whole variable.
        return
            new LongParameterBuilder<PolesPerRevolutionParameter>()
                .WithVariableId("V_ScaleSettings")
                .WithSubIndex(1);
    }
}

public class PresetPositionParameter : LongParameterDecoratorBase, IPresetPositionParameter
{
    #region Constructor

    public PresetPositionParameter(LongParameter parameter) : base(parameter)
    {
    }

    #endregion

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 3 of V_TaringSetting is used, and unlike the output parameters no title or
        // unit is set.
        return
            new LongParameterBuilder<PresetPositionParameter>()
                .WithVariableId("V_TaringSetting")
                .WithSubIndex(3);
    }
}


public class OutputStartupPulseDelayParameter : LongParameterDecoratorBase, IOutputStartupPulseDelayParameter
{
    #region Constructor

    public OutputStartupPulseDelayParameter(LongParameter parameter) : base(parameter)
    {
    }

    #endregion

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Shares V_DIDOStartupSettings with the pulse-time parameter, which uses sub-index 4, so
        // the two differ only by sub-index, title and unit.
        return
            new LongParameterBuilder<OutputStartupPulseDelayParameter>()
                .WithVariableId("V_DIDOStartupSettings")
                .WithSubIndex(3)
                .WithTitle("Pulse delay")
                .WithUnit(Unit.Millisecond);
    }
}

/// <summary>
/// Abstract and without a GetBuilder, so instances come only from subclasses; the pulse-time
/// parameter derives from LongParameterDecoratorBase, not from this class.
/// </summary>
public abstract class OutputTimeParameterBase : LongParameterDecoratorBase, IOutputTimeParameter
{
    #region Constructor

    protected OutputTimeParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    #endregion
}

public class OutputStartupPulseTimeParameter : LongParameterDecoratorBase, IOutputStartupPulseTimeParameter
{
    #region Constructor

    public OutputStartupPulseTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    #endregion

    public static IDeviceParameterBuilder GetBuilder()
    {
        return
            new LongParameterBuilder<OutputStartupPulseTimeParameter>()
                .WithVariableId("V_DIDOStartupSettings")
                .WithSubIndex(4)
                .WithTitle("Pulse time")
                .WithUnit(Unit.Millisecond);
    }
}

public abstract class OutputStartupHoldStateParameterBase : LongParameterDecoratorBase,
    IOutputStartupHoldStateParameter
{
    #region Constructor

    protected OutputStartupHoldStateParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    #endregion

    #region States

    /// <summary>
    /// The Description attributes give the display text for each state.
    /// </summary>
    public enum States
    {
        [Description("Low")]
        Low,

        [Description("High")]
        High
    }

    /// <summary>
    /// Maps raw value 0 to Low and 1 to High, so any other raw value matches no state in this list.
    /// It is protected and static, so subclasses can reuse the same list.
    /// </summary>
    protected static IEnumerable<DeviceState> CreateStates()
    {
        return new List<DeviceState> { new(0, States.Low), new(1, States.High) };
    }

    #endregion
}
