/*
 * Builds the data-acquisition group from two sections. The first holds radio buttons for the
 * detection mode parameter. The second holds reflector teach and reset buttons and a threshold
 * text box, and its visibility is conditioned on detection mode being TransparentReflector. The
 * constructor only stores the help-tip allocator. The help tip is then attached to the
 * detection-mode section while the components are built, not to the group itself. The group is
 * offered for any document that derives from DataAcquisitionDocViewModelBase.
 */
using System.CodeDom.Compiler;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.LeftPane.DataAcquisition
{
    public class DataAcquisitionGroupViewModel : DeviceGroupBaseViewModel<OE40DeviceModelBase>
    {
        #region Fields

        /// <summary>
        /// This field is kept because the section that receives the help tip is only created in
        /// InitializeDeviceGroupComponents, after construction.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        #endregion

        #region Construction

        public DataAcquisitionGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        #endregion

        #region Overrides

        public override string DisplayName => GroupTitles.DataAcquisition;

        /// <summary>
        /// FilterGroupViewModel is associated with the same document type and uses index 2, so the
        /// two groups differ in sorting index.
        /// </summary>
        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        #endregion

        #region Implementation of abstract methods in base class

        protected override void InitializeDeviceGroupComponents()
        {
            //detection mode
            var detectionModeSection = AddSection(new DeviceGroupSectionViewModel("Detection mode"));
            // The help tip is bound to this section, so it covers only the detection-mode area and
            // not the whole group.
            _helpTipServiceAllocator.Assign(detectionModeSection, "OE40.DetectionMode");

            var detectionModeParameter = DeviceModel.GetParameter<DetectionModeParameter>();
            // The threshold parameter is fetched here but placed only in the transparent-reflector
            // section, so it shares that section's visibility condition.
            var detectionModeThresholdParameter = DeviceModel.GetParameter<DetectionThresholdParameter>();

            //transparent reflector settings section visibility condition
            var transparentReflectorSettingsSectionVisibilityCondition = new StateVisibilityCondition(detectionModeParameter,
                DetectionModeParameter.States.TransparentReflector);

            // The radio buttons edit the same detection mode parameter that the visibility
            // condition above is built from. The mode chosen here therefore decides whether the
            // next section qualifies to be shown.
            var detectionModeRadioButtonsViewModel = new DeviceGroupRadioButtonsViewModel(detectionModeParameter);
            detectionModeSection.AddComponent(detectionModeRadioButtonsViewModel);

            //transparent reflector settings
            var transparentReflectorSettingsSection =
                AddSection(new DeviceGroupSectionViewModel("Transparent mode settings"));
            // The condition is set on the section, not on each component. All three components
            // below are governed by the single TransparentReflector check.
            transparentReflectorSettingsSection.VisibilityCondition = transparentReflectorSettingsSectionVisibilityCondition;

            // The teach and reset reflector commands are looked up by concrete type, and each
            // button gets an explicit label.
            transparentReflectorSettingsSection.AddComponent(
                new DeviceGroupButtonViewModel("Teach reflector", DeviceModel
                    .GetCommand<TeachReflectorPositionCommand>()));

            transparentReflectorSettingsSection.AddComponent(new DeviceGroupButtonViewModel(
                "Reset reflector", DeviceModel.GetCommand<TransparentReflectorResetCommand>()));
            // The text box takes the threshold parameter fetched at the top of the method.
            transparentReflectorSettingsSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(detectionModeThresholdParameter));
        }

        #endregion
    }
}
