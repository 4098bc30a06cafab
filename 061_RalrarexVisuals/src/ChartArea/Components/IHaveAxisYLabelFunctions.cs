/*
 * Same shape as the X axis variant: an editable Y axis label plus binding of the Y axis unit to a
 * unit-providing parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Components;

public interface IHaveAxisYLabelFunctions : IHaveAxisYUnit {
    string AxisYLabel { get; set; }
    void BindAxisYUnitToParameter(IUnitProvidingParameter parameter);
}
