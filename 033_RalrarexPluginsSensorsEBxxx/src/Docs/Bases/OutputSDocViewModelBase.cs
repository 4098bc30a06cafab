/*
 * Supplies a base view model for output documents, answering association checks only for IO-Link
 * sensors whose device model has the OutputS addition, and binding output function and mode to the
 * output 1 parameters. The sensor's device ID, recorded during the association check, later picks
 * the document title, so the check must run before DisplayName is read.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;

/// <summary>
/// Base class for output documents which are associated with a <see cref="OutputSAddition"/>.
/// </summary>
public abstract class OutputSDocViewModelBase : OutputDocViewModelBase, IDependOnItemAndModel
{
    /// <summary>
    /// Stays 0 until an IO-Link sensor is checked, which makes the title fall back to OutputS.
    /// </summary>
    private int _preloadedDeviceId;

    /// <summary>
    /// Instantiates a new instance of the <see cref="OutputSDocViewModelBase"/> class.
    /// </summary>
    protected OutputSDocViewModelBase(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    /// <inheritdoc />
    public override string DisplayName => GetDisplayName();

    /// <inheritdoc />
    public override int SortingIndex => 4;

    /// <inheritdoc />
    protected override IOutputFunctionParameter? OutputFunctionParameter
        => DeviceModel?.GetParameter<IOutput1FunctionParameter>();

    /// <inheritdoc />
    protected override IOutputModeParameter? OutputModeParameter
        => DeviceModel?.GetParameter<IOutput1ModeParameter>();

    /// <inheritdoc />
    public virtual bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (itemModel is not IIoLinkSensor sensor)
        {
            return false;
        }

        // Stored before the addition check, so it is overwritten even when that check returns
        // false.
        _preloadedDeviceId = sensor.DeviceId;
        return GetDeviceModelFor(sensor)?.HasAddition<OutputSAddition>() == true;
    }

    private string GetDisplayName()
    {
        // Device ID 40011 gives the OutputA title, and an unset ID of 0 gives OutputS.
        return _preloadedDeviceId switch
        {
            40005 or 40007 => DocTitles.OutputR,
            40011 => DocTitles.OutputA,
            _ => DocTitles.OutputS,
        };
    }
}
