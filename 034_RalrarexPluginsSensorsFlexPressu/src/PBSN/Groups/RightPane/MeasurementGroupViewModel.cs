/*
 * Builds the right-pane measurement group, which shows the live pressure value taken from the
 * device's pressure measurement signal. Unlike the left-pane groups, it derives from
 * DeviceGroupBaseViewModel and sets IsOnAlternativePane to true. It also builds no parameter
 * collection.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Signals;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Groups.RightPane;

public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<PbsnDeviceModel>
{
    public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => "Measurement";

    public override int SortingIndex => 0;

    public override bool IsOnAlternativePane => true;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddGroupComponents();
    }

    /// <summary>
    /// The method is protected rather than private, so a derived group can call it or reuse it.
    /// </summary>
    protected void AddGroupComponents()
    {
        // A new, empty Dictionary<double, string> is passed in, so the measurement view receives
        // no double-to-string entries.
        AddComponent(new MeasurementValueViewModel(DeviceModel, DeviceModel.GetSignal<PressureMeasurementValueSignal>(), new Dictionary<double, string>()));
    }
}
