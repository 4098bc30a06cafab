/*
 * Builds the input-scale group: a toggle that enables input scaling, a teach-values section with
 * the four corner in/out text boxes and two teach buttons, and a teach-mode radio section. The
 * last two sections show only while scaling is enabled. Each teach button runs TryTeachCorner on a
 * worker thread, which sends the corner's teach command, waits one second and checks the
 * teach-status parameter through CheckTeachResult. It then raises a success or warning
 * notification, with the warning text built by CreateFailureMessage. The _teachIsInProcess flag,
 * shared by both buttons, keeps a second teach from starting while one is running.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Corner;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale;

using InputScaleCorner1InParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner1InParameter;
using InputScaleCorner1OutParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner1OutParameter;
using InputScaleCorner2InParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner2InParameter;
using InputScaleCorner2OutParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner2OutParameter;
namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane.InputOutput
{
    public class InputScaleGroupViewModel : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
    {
        private readonly INotificationService _notificationService;
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// Set at the start of TryTeachCorner and cleared at its end; while it is true, further
        /// teach requests for either corner return at once.
        /// </summary>
        private bool _teachIsInProcess;

        public InputScaleGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _notificationService = coreServices.NotificationService;
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.InputScale;

        public override int SortingIndex => 11;

        /// <summary>
        /// Shown for every input/output document; unlike the analog output group, no device
        /// addition is checked.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is InputOutputDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The enable toggle sits in its own untitled section, which gets no visibility
            // condition, so it stays visible while the teach sections are hidden.
            var inputScaleContainer = AddSection(new DeviceGroupEmptySectionViewModel());

            inputScaleContainer.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Enable input scale", DeviceModel.GetParameter<InputScaleEnableParameter>(), InputScaleEnableParameter.States.Enabled, InputScaleEnableParameter.States.Disabled));

            var teachValuesSection = AddSection(new DeviceGroupSectionViewModel("Teach values"));
            _helpTipServiceAllocator.Assign(teachValuesSection, "Selrivan.TeachValues");
            teachValuesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputScaleCorner1InParameter>()));
            teachValuesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputScaleCorner2InParameter>()));
            teachValuesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputScaleCorner1OutParameter>()));
            teachValuesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<InputScaleCorner2OutParameter>()));

            teachValuesSection.AddComponent(new DeviceGroupButtonViewModel("Teach corner 1 in", () => TryTeachCorner(CornerType.Corner1)));
            teachValuesSection.AddComponent(new DeviceGroupButtonViewModel("Teach corner 2 in", () => TryTeachCorner(CornerType.Corner2)));

            var teachModeSection = AddSection(new DeviceGroupSectionViewModel("Teach mode"));
            _helpTipServiceAllocator.Assign(teachModeSection, "Selrivan.TeachMode");
            teachModeSection.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<InputScaleCornerTeachModeParameter>()));

            // One condition object is shared by both teach sections, so they appear and disappear
            // together as InputScaleEnableParameter enters or leaves the Enabled state.
            var visibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<InputScaleEnableParameter>(), InputScaleEnableParameter.States.Enabled);
            teachValuesSection.VisibilityCondition = visibilityCondition;
            teachModeSection.VisibilityCondition = visibilityCondition;
        }

        /// <summary>
        /// The corner argument picks both the command to send and the wording of the notification.
        /// </summary>
        private Task TryTeachCorner(CornerType cornerType)
        {
            return Task.Run(async () =>
            {
                // A request that arrives while another teach is running completes without sending
                // a command or notifying.
                if (_teachIsInProcess)
                {
                    return;
                }

                _teachIsInProcess = true;

                // Corner1 maps to TeachCorner1Command; any other value, here only Corner2, maps to
                // TeachCorner2Command.
                IDeviceCommand command = cornerType == CornerType.Corner1
                    ? DeviceModel.GetCommand<TeachCorner1Command>()
                    : DeviceModel.GetCommand<TeachCorner2Command>();
                command.SendCommand();

                // We have to wait before check result.
                await Task.Delay(1000);

                // The status is checked only once after the delay; no retry follows.
                if (CheckTeachResult())
                {
                    _notificationService.NotifySuccess("Teach succeeded", "Teach " + EnumUtils.GetDescription(cornerType) + " In succeeded.", new DisplayOptions(DisplayDuration.For30Seconds), null);
                }
                else
                {
                    _notificationService.NotifyWarning("Teach failed",
                        CreateFailureMessage(cornerType), new DisplayOptions(DisplayDuration.For30Seconds), null);
                }

                _teachIsInProcess = false;
            });
        }

        /// <summary>
        /// Reports success when the teach-status parameter, queried right after ForceUpdate, is in
        /// the ReadyForTeachIn state; any other state counts as failure.
        /// </summary>
        private bool CheckTeachResult()
        {
            var teachStatusParameter = DeviceModel.GetParameter<InputScaleCornerTeachStatusParameter>();
            teachStatusParameter.ForceUpdate();
            return teachStatusParameter.IsStateActive(InputScaleCornerTeachStatusParameter.States.ReadyForTeachIn);
        }

        /// <summary>
        /// Builds the warning text from the status parameter's current state title, which is read
        /// after CheckTeachResult has already called ForceUpdate. Example: for Corner2 with title
        /// T, the message is Teach Corner 2 In failed., then a new line and Cause: "T". A null or
        /// empty title leaves only the first sentence.
        /// </summary>
        private string CreateFailureMessage(CornerType cornerType)
        {
            var message = "Teach " + EnumUtils.GetDescription(cornerType) + " In failed.";
            
            var cause = DeviceModel.GetParameter<InputScaleCornerTeachStatusParameter>().ActualStateTitle;
            if (!cause.IsNullOrEmpty())
            {
                message += "\nCause: \"" + cause + "\"";
            }

            return message;
        }

        /// <summary>
        /// The Description texts appear in the notification messages through
        /// EnumUtils.GetDescription.
        /// </summary>
        private enum CornerType
        {
            [Description("Corner 1")]
            Corner1,
            
            [Description("Corner 2")]
            Corner2
        }
    }
}
