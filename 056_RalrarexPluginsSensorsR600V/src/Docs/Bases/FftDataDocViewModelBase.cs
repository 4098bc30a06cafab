using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Bases;

/// <summary>
///     The FFT data document view model for this sensor.
/// </summary>
public abstract class FftDataDocViewModelBase
    : DataVisualisationBase
{
    /// <summary>
    /// Initializes a new instance of the FftDataDocViewModelBase class.
    /// </summary>
    protected FftDataDocViewModelBase(IDeviceModelManager deviceModelManager, IResourceManager resourceManager,
        Caliburn.Micro.IWindowManager windowManager, INotificationService notificationService,
        ILastUsedPathsService lastUsedPathsService) : base(deviceModelManager, resourceManager, windowManager,
        notificationService, lastUsedPathsService)
    {
    }
    /// <inheritdoc />
    public override string DisplayName => DocTitles.FftData;

    /// <inheritdoc />
    public override int SortingIndex => 0;

    /// <inheritdoc />
    protected override void InitializeDeviceDocComponents()
    {
        // ChartViewModel instantiation depends on Device and FirmwareVersion and cannot be instatiated when constructor runs.
        // They can be instatiated at the earliest, when Device is non-null.  
        base.InitializeDeviceDocComponents(); // At the very first position in the overrided method.

        // Rebuilding from an empty list keeps the first entry, which the signal handler reads, in
        // step with the current device.
        _multiChartViewModels.Clear();

        var firmwareType = DeviceModel.GetFirmwareVersion().FirmwareType;
        switch (firmwareType)
        {
            // The multi-object chart is built and registered for the signal handler but not shown;
            // this document displays only the FFT chart.
            case FirmwareType.M8F:
                InitializeMultiObjectChart();
                AddFFTLineChart();
                break;
            // These firmware types give this document no components at all.
            case FirmwareType.MOF:
            case FirmwareType.MSF:
            case FirmwareType.SOF:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
