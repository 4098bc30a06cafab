/*
 * Provides the right-pane "Measurement Values" group for R600V device documents and picks its
 * single data view from the firmware type. InitializeDeviceGroupComponents adds that view. The
 * explicit SetHandler then forwards the chart signal handler to every component that depends on
 * chart signals, so only components added before that call receive it.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.MeasurementData;
using Ralrarex.Visuals.LanneRens.ChartSignalHandler;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using System.Linq;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane;

public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<R600VDeviceModelBase>, IDependOnChartSignals
{
    private IChartSignalHandler? _handler;

    public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override bool IsOnAlternativePane => true;

    public override string DisplayName => "Measurement Values";

    public override int SortingIndex => 3;

    /// <summary>
    /// This is an explicit implementation, reachable only through an IDependOnChartSignals
    /// reference.
    /// </summary>
    void IDependOnChartSignals.SetHandler(IChartSignalHandler handler)
    {
        _handler = handler;

        foreach (var component in DeviceGroupComponents.OfType<IDependOnChartSignals>())
        {
            component.SetHandler(_handler);
        }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Only the document type is checked; item is not inspected.
        return doc is DeviceDocBaseViewModel<R600VDeviceModelBase>;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        var firmwareVersion = DeviceModel.GetFirmwareVersion().FirmwareType;
        // MSF and MOF share the ground/canopy view; any firmware type not listed adds no component
        // and leaves the group empty.
        switch (firmwareVersion)
        {
            case FirmwareType.MSF:
            case FirmwareType.MOF:
                AddComponent(new GroundCanopyMeasurementDataViewModel(DeviceModel));
                break;
            case FirmwareType.M8F:
                AddComponent(new MultiObjectMeasurementDataViewModel(DeviceModel));
                break;
            case FirmwareType.SOF:
                AddComponent(new SingleObjectMeasurementDataViewModel(DeviceModel));
                break;
        }
    }
}
