using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;

public static class UnitSelectionStateParameterExtensions
{
    /// <summary>
    /// The unit of the selected state (a unit selection's states carry their unit as their flag);
    /// None while the state is unknown.
    /// </summary>
    public static Unit GetSelectedUnit(this IUnitSelectionStateParameter parameter)
    {
        return parameter.ActualStateFlag is Unit unit ? unit : Unit.None;
    }
}
