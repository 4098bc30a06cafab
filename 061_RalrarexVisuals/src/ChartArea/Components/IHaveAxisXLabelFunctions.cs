/*
 * Lets a chart component carry an editable X axis label and tie its X axis unit to a
 * unit-providing parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Components;

public interface IHaveAxisXLabelFunctions : IHaveAxisXUnit {
    string AxisXLabel { get; set; }
    void BindAxisXUnitToParameter(IUnitProvidingParameter parameter);
}
