using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Visuals.ChartArea;

/// <summary>
/// A chart with its title, toolbar, axis labels and Y axis settings, as a device document shows
/// it: it offers everything of its chart and adds the parts around it.
/// </summary>
public interface IChartAreaViewModel :
    IChartViewModel,
    IHaveChartToolbarFunctions,
    IHaveAxisXLabelFunctions,
    IHaveAxisYLabelFunctions,
    IDeviceDocComponent,
    ICanResetData
{
    IChartTitleViewModel ChartTitleVm { get; }

    IChartToolbarViewModel ChartToolbarVm { get; }

    IAxisLabelViewModel AxisXLabelVm { get; }

    IAxisLabelViewModel AxisYLabelVm { get; }

    YAxisSettingsViewModel YAxisSettingsVm { get; }

    ChartPropertySelectorViewModel StateGraphSelectorVm { get; }

    ChartPropertySelectorViewModel ScaleTypeYAxisSelectorVm { get; }

    ValueOverTimeGraphLegendViewModel ValueOverTimeGraphLegendVm { get; }

    ScaleTypeDescriptor SelectedScaleTypeAxisYDescriptor { get; set; }

    string Title { get; set; }

    string InActiveDataSourceInfoText { get; set; }

    bool IsDataSourceActive { get; set; }

    int ChartHeight { get; set; }
}
