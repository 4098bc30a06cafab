/*
 * Base for the SSC1 switching signal channel document. It places a binary SSC1 chart alongside
 * attenuation and intensity charts and ties each analog chart's time controls to the binary chart.
 * It also sets the subtitle according to which of those two parameters the device model has.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;

public abstract class Ssc1DocViewModelBase : SscDocViewModelBase
{
    protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.Ssc1;
    }

    public override int SortingIndex => 0;

    protected override void AddValueOverTimeGraphsToCharts()
    {
        CreateSsc1SignalDataSource();
        CreateIntensityValueDataSource();
        CreateAttenuationValueDataSource();
    }

    protected override void InitializeDeviceDocComponents()
    {
        var binaryLineOverTimeChartViewModel = AddSsc1BinarySignalChart();
        var attenuationLineOverTimeChartViewModel = AddAttenuationOverTimeChart();
        var intensityLineOverTimeChartViewModel = AddIntensityOverTimeChart();

        // The binary chart is the shared partner in both bindings, so the attenuation and
        // intensity charts are linked to each other only through it.
        BindFunctionsOfTime(binaryLineOverTimeChartViewModel as IHaveTimeControls, attenuationLineOverTimeChartViewModel as IHaveTimeControls);
        BindFunctionsOfTime(binaryLineOverTimeChartViewModel as IHaveTimeControls, intensityLineOverTimeChartViewModel as IHaveTimeControls);
        SetChartTitles();
        UpdateSubTitles();
    }

    /// <summary>
    /// For example, a device with only AttenuationValueParameter gets "Attenuation", one with both
    /// gets "Intensity / Attenuation", and one with neither gets an empty subtitle.
    /// </summary>
    private void UpdateSubTitles()
    {
        var hasIntensity = DeviceModel.HasParameter<IntensityValueParameter>();
        var hasAttenuation = DeviceModel.HasParameter<AttenuationValueParameter>();
        if (hasIntensity)
        {
            SubTitle = hasAttenuation ? "Intensity / Attenuation" : "Intensity";
        }
        else
        {
            SubTitle = hasAttenuation ? "Attenuation" : string.Empty;
        }
    }
}
