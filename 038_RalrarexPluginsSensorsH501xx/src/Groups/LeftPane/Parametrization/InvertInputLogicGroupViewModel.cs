/*
 * Builds the settings group where a user switches input-logic inversion on or off for an H501xx
 * device, and shows it only for input configuration documents. The constructor hands the device
 * model manager to the base class. InitializeDeviceGroupComponents then reads parameters from the
 * inherited DeviceModel and wraps each one in a text-and-toggle-switch component. Components sit
 * in eight sections labelled X0 to X7, added in that order. Each section always gets one parameter
 * and gets a second only when the device model reports having it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Parametrization;

public class InvertInputLogicGroupViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
{
    #region Constructors and Destructors

    /// <summary>
    /// The manager is only passed on to the base class; this class keeps no fields of its own, so
    /// DeviceModel below is the inherited one.
    /// </summary>
    public InvertInputLogicGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// The caption is a fixed literal and is not read from the device model or any parameter.
    /// </summary>
    public override string DisplayName
    {
        get { return "Inverting input logic"; }
    }

    /// <summary>
    /// Ordering key among groups: this group returns 3, while the fail-safe group in the output
    /// documents returns 1.
    /// </summary>
    public override int SortingIndex
    {
        get { return 3; }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Visibility depends only on the document type, and the item argument is ignored, so every
    /// document deriving from InputConfigurationDocViewModelBase gets this group and no other
    /// document does.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is InputConfigurationDocViewModelBase;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Parameters are paired with sections by position. Section Xk always receives
    /// InvertInputLogicParameter(2k+1) and receives InvertInputLogicParameter(2k+2) only if
    /// present, so X3 gets parameters 7 and 8. Each explicit cast to IBooleanParameter throws
    /// InvalidCastException if the returned parameter does not implement that interface.
    /// </summary>
    protected override void InitializeDeviceGroupComponents()
    {
        var section1 = AddSection(new DeviceGroupSectionViewModel("X0"));
        section1.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter1>()));
        // This HasParameter check lets a device model without the even-numbered parameter still
        // build the group; in that case X0 shows a single toggle instead of two.
        if (DeviceModel.HasParameter<InvertInputLogicParameter2>())
        {
            section1.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter2>()));
        }

        var section2 = AddSection(new DeviceGroupSectionViewModel("X1"));
        section2.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter3>()));
        if (DeviceModel.HasParameter<InvertInputLogicParameter4>())
        {
            section2.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                    (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter4>()));
        }

        var section3 = AddSection(new DeviceGroupSectionViewModel("X2"));
        section3.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter5>()));
        if (DeviceModel.HasParameter<InvertInputLogicParameter6>())
        {
            section3.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                    (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter6>()));
        }

        var section4 = AddSection(new DeviceGroupSectionViewModel("X3"));
        section4.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter7>()));
        if (DeviceModel.HasParameter<InvertInputLogicParameter8>())
        {
            section4.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                    (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter8>()));
        }

        var section5 = AddSection(new DeviceGroupSectionViewModel("X4"));
        section5.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter9>()));
        if (DeviceModel.HasParameter<InvertInputLogicParameter10>())
        {
            section5.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                    (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter10>()));
        }

        var section6 = AddSection(new DeviceGroupSectionViewModel("X5"));
        section6.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter11>()));
        if (DeviceModel.HasParameter<InvertInputLogicParameter12>())
        {
            section6.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                    (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter12>()));
        }

        var section7 = AddSection(new DeviceGroupSectionViewModel("X6"));
        section7.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter13>()));
        if (DeviceModel.HasParameter<InvertInputLogicParameter14>())
        {
            section7.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                    (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter14>()));
        }

        // This is the last section, and the group reads no parameter numbered above 16.
        var section8 = AddSection(new DeviceGroupSectionViewModel("X7"));
        section8.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter15>()));
        if (DeviceModel.HasParameter<InvertInputLogicParameter16>())
        {
            section8.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                    (IBooleanParameter)DeviceModel.GetParameter<InvertInputLogicParameter16>()));
        }
    }

    #endregion
}
