/*
 * Left-pane group for the output-configuration docs, both monitoring and parametrization, listing
 * short-circuit recovery toggles in sections X0 to X7. Each section gets an odd-numbered recovery
 * parameter unconditionally and the following even-numbered one only when the device model has it.
 * Models with fewer parameters therefore show one toggle per section.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Interfaces.Output;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Parametrization;

public class ShortCircuitRecoveryBehaviourGroupViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
{
    #region Ctor
    public ShortCircuitRecoveryBehaviourGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }
    #endregion Ctor

    #region Properties
    /// <summary>
    /// The title is a literal string here rather than a GroupTitles entry.
    /// </summary>
    public override string DisplayName => "Short circuit recovery behaviour";

    public override int SortingIndex => 1;
    #endregion Properties

    #region Methods
    /// <summary>
    /// Matches by base type, so both OutputConfigurationMonitoringDocViewModel and
    /// OutputConfigurationParametrizationDocViewModel qualify.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is OutputConfigurationDocViewModelBase;

    /// <summary>
    /// Sections are added in order X0 to X7, and section Xn uses parameters 2n+1 and 2n+2. For
    /// example, X3 takes parameter 7 and, if present, 8, and X7 takes 15 and 16.
    /// </summary>
    protected override void InitializeDeviceGroupComponents()
    {
        // AddSection returns the section so components can be added to it.
        var x0Section = AddSection(new DeviceGroupSectionViewModel("X0"));
        // The first parameter of each section is fetched without a HasParameter check.
        x0Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter1>()));
        // Models without parameter 2 leave X0 with a single toggle.
        if (DeviceModel.HasParameter<IOutputRecoveryBehaviorParameter2>()) { x0Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter2>())); }

        // X1 pairs parameters 3 and 4 in the same pattern.
        var x1Section = AddSection(new DeviceGroupSectionViewModel("X1"));
        x1Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter3>()));
        if (DeviceModel.HasParameter<IOutputRecoveryBehaviorParameter4>()) { x1Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter4>())); }

        // X2: parameter 5 always, 6 when present.
        var x2Section = AddSection(new DeviceGroupSectionViewModel("X2"));
        x2Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter5>()));
        if (DeviceModel.HasParameter<IOutputRecoveryBehaviorParameter6>()) { x2Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter6>())); }

        // X3: parameter 7 always, 8 when present.
        var x3Section = AddSection(new DeviceGroupSectionViewModel("X3"));
        x3Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter7>()));
        if (DeviceModel.HasParameter<IOutputRecoveryBehaviorParameter8>()) { x3Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter8>())); }

        // X4: 9 and optionally 10.
        var x4Section = AddSection(new DeviceGroupSectionViewModel("X4"));
        x4Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter9>()));
        if (DeviceModel.HasParameter<IOutputRecoveryBehaviorParameter10>()) { x4Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter10>())); }

        // X5: 11 and optionally 12.
        var x5Section = AddSection(new DeviceGroupSectionViewModel("X5"));
        x5Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter11>()));
        if (DeviceModel.HasParameter<IOutputRecoveryBehaviorParameter12>()) { x5Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter12>())); }

        // X6: 13 and optionally 14.
        var x6Section = AddSection(new DeviceGroupSectionViewModel("X6"));
        x6Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter13>()));
        if (DeviceModel.HasParameter<IOutputRecoveryBehaviorParameter14>()) { x6Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter14>())); }
        
        // X7 is the last section, holding 15 and optionally 16; a device model with none of the
        // even parameters ends up with eight single-toggle sections.
        var x7Section = AddSection(new DeviceGroupSectionViewModel("X7"));
        x7Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter15>()));
        if (DeviceModel.HasParameter<IOutputRecoveryBehaviorParameter16>()) { x7Section.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputRecoveryBehaviorParameter16>())); }
    }
    #endregion Methods
}
