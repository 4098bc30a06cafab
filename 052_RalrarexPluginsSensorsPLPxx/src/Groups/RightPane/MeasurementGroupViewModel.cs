/*
 * Builds the right-pane measurement group, a fluid-tank gauge that shows the level signal of a
 * PLPxx device between the device's measurement range limits. The gauge receives the filling-level
 * unit and the range as fixed values when it is created. For that reason the group subscribes to
 * changes of the unit and rod-length parameters. On either change it tears down its components and
 * rebuilds them.
 */
using System.Windows;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Parameters = Ralrarex.Plugins.Sensors.PLPxx.Parameters;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups.RightPane;

public class MeasurementGroupViewModel( IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, IResourceManager resourceManager)
    : PLPxxGroupViewModelBase(deviceModelManager)
{
    private readonly IResourceManager _resourceManager = resourceManager;
    /// <summary>
    /// Both parameter references are kept only so that the event handlers can be detached again on
    /// dispose.
    /// </summary>
    private Parameters.IRodLengthParameter _rodLengthParameter;
    private Parameters.IFillingLevelUnitParameter _unitParameter;

    public override string DisplayName => GroupTitles.Measurement;

    public override int SortingIndex => 0;

    public override bool IsOnAlternativePane => true;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DeviceDocBaseViewModel<PLPxxDeviceModelBase>;
    }

    protected override void DisposeDeviceGroupContainersAndComponents()
    {
        // The null checks cover a dispose that runs before InitializeDeviceGroupComponents has
        // fetched the parameters.
        if (_unitParameter != null)
        {
            _unitParameter.UnitChanged -= UnitParameter_UnitChanged;
        }

        if (_rodLengthParameter != null)
        {
            _rodLengthParameter.ValueChanged -= RodLengthParameter_ValueChanged;
        }

        base.DisposeDeviceGroupContainersAndComponents();
    }

    protected override void InitializeDeviceGroupComponents()
    {
        _unitParameter = DeviceModel.GetParameter<Parameters.IFillingLevelUnitParameter>();

        _unitParameter.UnitChanged += UnitParameter_UnitChanged;

        _rodLengthParameter = DeviceModel.GetParameter<Parameters.IRodLengthParameter>();

        _rodLengthParameter.ValueChanged += RodLengthParameter_ValueChanged;

        // The range is read again on every initialization, so a rebuild after a rod-length change
        // picks up whatever range the device model now reports.
        var (min,max) = DeviceModel.GetMeasurementRange();

        AddComponent(new DeviceGroupTextAndFluidTankGaugeViewModel(
            min, max, "Level", _unitParameter.Unit, DeviceModel.GetSignal<IMeasurementValueSignal>(), _resourceManager));
    }

    private void RodLengthParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Disposing first detaches both handlers and the old components. Initialization then
        // reattaches the handlers and adds a new gauge, so each parameter keeps a single
        // subscription.
        DisposeDeviceGroupContainersAndComponents();

        InitializeDeviceGroupComponents();
    }

    private void UnitParameter_UnitChanged(object sender, UnitChangedEventArgs e)
    {
        // Performs the same rebuild as for the rod length, here so that the new gauge is built
        // with the changed unit.
        DisposeDeviceGroupContainersAndComponents();

        InitializeDeviceGroupComponents();
    }
}
