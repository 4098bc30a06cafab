/*
 * Builds the fail-safe behaviour settings group for an H501xx device, shown only for output
 * configuration documents. The constructor passes the device model manager to the base class.
 * InitializeDeviceGroupComponents pulls output fail-safe parameters from the inherited DeviceModel
 * and wraps each one in a text-and-combo-box component, so the user picks one of the parameter's
 * states. The components are placed in eight sections labelled X0 to X7, added in that order. Each
 * section holds one parameter unconditionally and a second one only when the device model has it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Parametrization;

public class OutputFailsafeBehaviourGroupViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
{
    #region Constructors and Destructors

    /// <summary>
    /// Only forwards the manager to the base class; the class holds no state, and DeviceModel used
    /// later comes from the base type.
    /// </summary>
    public OutputFailsafeBehaviourGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// A fixed literal caption, independent of the device model.
    /// </summary>
    public override string DisplayName
    {
        get { return "Fail-safe behaviour"; }
    }

    /// <summary>
    /// Ordering key among groups: this group returns 1, below the 3 returned by the input inversion
    /// group.
    /// </summary>
    public override int SortingIndex
    {
        get { return 1; }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// The decision looks only at the document type and ignores item. Any document deriving from
    /// OutputConfigurationDocViewModelBase shows this group, and input documents never do.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is OutputConfigurationDocViewModelBase;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Parameters map to sections by position. Section Xk always gets
    /// IOutputFailsafeBehaviorParameter(2k+1) and gets IOutputFailsafeBehaviorParameter(2k+2) only
    /// when present; for example, X5 holds parameters 11 and 12. Each parameter is cast to
    /// IParameterWithDeviceStates, because the combo box component takes that type. An explicit
    /// cast throws InvalidCastException if the parameter does not implement it.
    /// </summary>
    protected override void InitializeDeviceGroupComponents()
    {
        var section1 = AddSection(new DeviceGroupSectionViewModel("X0"));
        section1.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter1>()));
        // Guarding the even-numbered parameter with HasParameter lets device models that lack it
        // still build the group, leaving X0 with a single combo box.
        if (DeviceModel.HasParameter<IOutputFailsafeBehaviorParameter2>())
        {
            section1.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter2>()));
        }

        var section2 = AddSection(new DeviceGroupSectionViewModel("X1"));
        section2.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter3>()));
        if (DeviceModel.HasParameter<IOutputFailsafeBehaviorParameter4>())
        {
            section2.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter4>()));
        }

        var section3 = AddSection(new DeviceGroupSectionViewModel("X2"));
        section3.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter5>()));
        if (DeviceModel.HasParameter<IOutputFailsafeBehaviorParameter6>())
        {
            section3.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter6>()));
        }

        var section4 = AddSection(new DeviceGroupSectionViewModel("X3"));
        section4.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter7>()));
        if (DeviceModel.HasParameter<IOutputFailsafeBehaviorParameter8>())
        {
            section4.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter8>()));
        }

        var section5 = AddSection(new DeviceGroupSectionViewModel("X4"));
        section5.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter9>()));
        if (DeviceModel.HasParameter<IOutputFailsafeBehaviorParameter10>())
        {
            section5.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter10>()));
        }

        var section6 = AddSection(new DeviceGroupSectionViewModel("X5"));
        section6.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter11>()));
        if (DeviceModel.HasParameter<IOutputFailsafeBehaviorParameter12>())
        {
            section6.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter12>()));
        }

        var section7 = AddSection(new DeviceGroupSectionViewModel("X6"));
        section7.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter13>()));
        if (DeviceModel.HasParameter<IOutputFailsafeBehaviorParameter14>())
        {
            section7.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter14>()));
        }

        // This is the final section; no parameter numbered above 16 is read by this group.
        var section8 = AddSection(new DeviceGroupSectionViewModel("X7"));
        section8.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter15>()));
        if (DeviceModel.HasParameter<IOutputFailsafeBehaviorParameter16>())
        {
            section8.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    (IParameterWithDeviceStates)DeviceModel.GetParameter<IOutputFailsafeBehaviorParameter16>()));
        }
    }

    #endregion
}
