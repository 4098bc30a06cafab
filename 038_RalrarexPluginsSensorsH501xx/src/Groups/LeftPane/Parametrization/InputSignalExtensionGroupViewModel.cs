/*
 * Builds the parameter group for input signal extension values on an H501xx device model. The base
 * class calls InitializeDeviceGroupComponents, which creates sections X0 to X7 and fills each with
 * text-box rows bound to parameters from DeviceModel. Its layout mirrors the debounce filter
 * group, which uses combo boxes instead. Both groups appear for the same document type and differ
 * in SortingIndex.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.LeftPane.Parametrization
{
    /// <summary>
    /// The generic argument is the device model type that GetParameter and HasParameter are called
    /// on below.
    /// </summary>
    public class InputSignalExtensionGroupViewModel : DeviceGroupBaseViewModel<H501xxDeviceModelBase>
    {
        #region Methods

        /// <summary>
        /// Each section pairs two consecutive parameters: section Xn gets number 2n+1 and,
        /// optionally, 2n+2. For example, X5 receives InputSignalExtensionParameter11 and, if
        /// present, InputSignalExtensionParameter12.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            var sectionX0 = AddSection(new DeviceGroupSectionViewModel("X0"));
            // Text-box rows are used here, where the debounce group uses combo-box rows for its
            // parameters.
            sectionX0.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter1>()));
            // Only the even-numbered parameter is checked with HasParameter, so a model without it
            // still yields all eight sections, each with one row.
            if (DeviceModel.HasParameter<InputSignalExtensionParameter2>())
                sectionX0.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter2>()));

            var sectionX1 = AddSection(new DeviceGroupSectionViewModel("X1"));
            sectionX1.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter3>()));
            if (DeviceModel.HasParameter<InputSignalExtensionParameter4>())
                sectionX1.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter4>()));

            var sectionX2 = AddSection(new DeviceGroupSectionViewModel("X2"));
            sectionX2.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter5>()));
            if (DeviceModel.HasParameter<InputSignalExtensionParameter6>())
                sectionX2.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter6>()));

            var sectionX3 = AddSection(new DeviceGroupSectionViewModel("X3"));
            sectionX3.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter7>()));
            if (DeviceModel.HasParameter<InputSignalExtensionParameter8>())
                sectionX3.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter8>()));

            var sectionX4 = AddSection(new DeviceGroupSectionViewModel("X4"));
            sectionX4.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter9>()));
            if (DeviceModel.HasParameter<InputSignalExtensionParameter10>())
                sectionX4.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter10>()));

            var sectionX5 = AddSection(new DeviceGroupSectionViewModel("X5"));
            sectionX5.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter11>()));
            if (DeviceModel.HasParameter<InputSignalExtensionParameter12>())
                sectionX5.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter12>()));

            var sectionX6 = AddSection(new DeviceGroupSectionViewModel("X6"));
            sectionX6.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter13>()));
            if (DeviceModel.HasParameter<InputSignalExtensionParameter14>())
                sectionX6.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter14>()));

            var sectionX7 = AddSection(new DeviceGroupSectionViewModel("X7"));
            sectionX7.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter15>()));
            if (DeviceModel.HasParameter<InputSignalExtensionParameter16>())
                sectionX7.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputSignalExtensionParameter16>()));

        }

        /// <summary>
        /// The item argument is not used. The group is associated with any document whose runtime
        /// type derives from InputConfigurationDocViewModelBase, regardless of which item is
        /// selected.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is InputConfigurationDocViewModelBase;

        #endregion

        #region Properties

        public override string DisplayName => "Signal extension (Impulse stretching)";


        /// <summary>
        /// The debounce filter group on the same document reports 2, so this group's 1 sets its
        /// place relative to that one.
        /// </summary>
        public override int SortingIndex => 1;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor only forwards the device model manager to the base class and holds no
        /// fields itself.
        /// </summary>
        public InputSignalExtensionGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {

        }

        #endregion
    }
}
