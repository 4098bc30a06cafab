using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Bases;

/// <summary>
///     The default document view model for this sensor.
/// </summary>
public abstract class DataAcquisitionDocViewModelBase
    : DataVisualisationBase
{
    /// <summary>
    /// Initializes a new instance of the DataAcquisitionDocViewModelBase class.
    /// </summary>
    protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IResourceManager resourceManager,
        Caliburn.Micro.IWindowManager windowManager, INotificationService notificationService,
        ILastUsedPathsService lastUsedPathsService) : base(deviceModelManager, resourceManager, windowManager,
        notificationService, lastUsedPathsService)
    {
    }
    /// <inheritdoc />
    public override string DisplayName => DocTitles.DataAcquisition;

    /// <inheritdoc />
    public override int SortingIndex => 0;

    /// <inheritdoc />
    protected override void InitializeDeviceDocComponents()
    {
        // ChartViewModel instantiation depends on Device and FirmwareVersion and cannot be instatiated when constructor runs.
        // They can be instatiated at the earliest, when Device is non-null.  
        base.InitializeDeviceDocComponents(); // At the very first position in the overrided method.

        // Clearing first keeps the list from holding charts built on an earlier initialization,
        // since ResolveColor, GetVisibility and SetVisibility always read the first entry.
        _multiChartViewModels.Clear();

        // The firmware type reported by the connected device alone decides which chart set this
        // document shows.
        var firmwareType = DeviceModel.GetFirmwareVersion().FirmwareType;
        switch (firmwareType)
        {
            case FirmwareType.M8F:
                AddMultiObjectChart();
                break;
            case FirmwareType.SOF:
                AddSingleObjectChart();
                break;
            case FirmwareType.MOF:
                AddGroundCanopyChart();
                break;
            // ObjectList firmware reuses the ground/canopy chart, so it gets the same two panels
            // as GroundCanopy.
            case FirmwareType.MSF:
                AddGroundCanopyChart();
                break;
            // Any firmware type not listed here stops initialization with an exception instead of
            // leaving the document without a chart.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
