/*
 * Builds the parameter group for input debounce filter settings on an H501xx device model. When
 * the base class runs InitializeDeviceGroupComponents, the group adds eight sections named X0 to
 * X7. Each section gets combo-box rows bound to parameters taken from DeviceModel. The group is
 * offered only for documents deriving from InputConfigurationDocViewModelBase.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Parametrization
{
    /// <summary>
    /// The generic argument is the device model type that DeviceModel is read as in the methods
    /// below.
    /// </summary>
    public class InputConfigurationGroupViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
    {
        #region Methods

        /// <summary>
        /// Section Xn gets parameter numbers 2n+1 and 2n+2. For example, X3 holds
        /// InputDebounceFilterParameter7 and, if the model has it, InputDebounceFilterParameter8.
        /// Sections are handed to AddSection in the order X0 to X7.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            var sectionX0 = AddSection(new DeviceGroupSectionViewModel("X0"));
            // The odd-numbered parameter of each section is fetched without a HasParameter check,
            // so each of the eight sections always gets this first row. Only the second row
            // depends on the model.
            sectionX0.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter1>()));
            // When the model lacks the even-numbered parameter, the section keeps a single row
            // instead of two. The same check repeats for every section down to X7.
            if (DeviceModel.HasParameter<InputDebounceFilterParameter2>())
                sectionX0.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter2>()));

            var sectionX1 = AddSection(new DeviceGroupSectionViewModel("X1"));
            sectionX1.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter3>()));
            if (DeviceModel.HasParameter<InputDebounceFilterParameter4>())
                sectionX1.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter4>()));

            var sectionX2 = AddSection(new DeviceGroupSectionViewModel("X2"));
            sectionX2.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter5>()));
            if (DeviceModel.HasParameter<InputDebounceFilterParameter6>())
                sectionX2.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter6>()));

            var sectionX3 = AddSection(new DeviceGroupSectionViewModel("X3"));
            sectionX3.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter7>()));
            if (DeviceModel.HasParameter<InputDebounceFilterParameter8>())
                sectionX3.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter8>()));

            var sectionX4 = AddSection(new DeviceGroupSectionViewModel("X4"));
            sectionX4.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter9>()));
            if (DeviceModel.HasParameter<InputDebounceFilterParameter10>())
                sectionX4.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter10>()));

            var sectionX5 = AddSection(new DeviceGroupSectionViewModel("X5"));
            sectionX5.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter11>()));
            if (DeviceModel.HasParameter<InputDebounceFilterParameter12>())
                sectionX5.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter12>()));

            var sectionX6 = AddSection(new DeviceGroupSectionViewModel("X6"));
            sectionX6.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter13>()));
            if (DeviceModel.HasParameter<InputDebounceFilterParameter14>())
                sectionX6.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter14>()));

            var sectionX7 = AddSection(new DeviceGroupSectionViewModel("X7"));
            sectionX7.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter15>()));
            if (DeviceModel.HasParameter<InputDebounceFilterParameter16>())
                sectionX7.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputDebounceFilterParameter16>()));
        }

        /// <summary>
        /// The item argument is not read. The match depends only on the runtime type of the
        /// document, so any subclass of InputConfigurationDocViewModelBase also brings up this
        /// group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is InputConfigurationDocViewModelBase;

        #endregion

        #region Properties

        public override string DisplayName => "Input debounce (Filter time)";

        /// <summary>
        /// InputSignalExtensionGroupViewModel attaches to the same document type and reports 1
        /// here, so this value is what orders the two groups relative to each other.
        /// </summary>
        public override int SortingIndex => 2;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor keeps no state of its own and only hands the device model manager to the
        /// base class.
        /// </summary>
        public InputConfigurationGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {

        }

        #endregion
    }
}
