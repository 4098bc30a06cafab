/*
 * Provides a "Reset" section with one button. The button asks the user to confirm in a yes/no
 * dialog and sends the injected factory reset command only when the answer is yes.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters
{
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
    using Ralrarex.Common.Utils;
    using Ralrarex.Visuals.Dialogs;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

    using Caliburn.Micro;

    public class FactoryResetSectionViewModel : DeviceGroupSectionViewModel
    {
        private readonly IDeviceCommand _factoryResetCommand;

        private readonly IWindowManager _windowManager;

        public FactoryResetSectionViewModel(IWindowManager windowManager, IDeviceCommand factoryResetCommand)
            : base("Reset")
        {
            _windowManager = windowManager;
            _factoryResetCommand = factoryResetCommand;
            // Called from the constructor, so the button is present as soon as the section exists.
            Initialize();
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            return base.OnDeactivateAsync(close, cancellationToken);
        }
        private void Initialize()
        {
            // FactoryReset runs synchronously, dialog included, before the already-completed task
            // is returned to the button.
            var factoryResetButton = new DeviceGroupButtonViewModel(
                text: "Factory reset",
                buttonPressedTask: () => { FactoryReset(); return Task.CompletedTask; });

            AddComponent(factoryResetButton);
        }
        private void FactoryReset()
        {
            var messageDialog = new DialogViewModel(
                title: "Attention",
                message: "Are you sure that you want to reset this sensor device to the default settings?",
                size: DialogSize.Small,
                defaultButtons: DefaultButtons.YesAndNo);

            // The dialog result is nullable. Only an explicit true sends the command; false or
            // null, such as closing without answering, does nothing.
            bool? result = _windowManager.ShowSelfClosingDialog(parent: this, canClose: messageDialog);

            if (result.HasValue && result.Value)
            {
                _factoryResetCommand.SendCommandAsync();
            }
        }
    }
}
