using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox
{
    /// <summary>
    /// Implementation of the <see cref="ITeachBoxFactory"/> interface.
    /// </summary>
    public class TeachBoxFactory : ITeachBoxFactory
    {
        private readonly IWindowManager _windowManager;
        private readonly IHelpTipService _helpTipService;
        private readonly INotificationService _notificationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="TeachBoxFactory"/> class.
        /// </summary>
        /// <param name="windowManager">The window manager.</param>
        /// <param name="helpTipService">Manages and provides the help texts.</param>
        /// <param name="notificationService">Toast notification service</param>
        public TeachBoxFactory(IWindowManager windowManager, IHelpTipService helpTipService, INotificationService notificationService)
        {
            _windowManager = windowManager;
            _helpTipService = helpTipService;
            _notificationService = notificationService;
        }

        /// <summary>
        /// Shows the generic teachbox implementation in a dialog.
        /// </summary>
        /// <param name="parent">The parent view model.</param>
        /// <param name="deviceModel">The <see cref="IDeviceModel"/> on which to act.</param>
        /// <param name="sscType">Type of the SSC.</param>
        /// <param name="hintTextCollections">The hint text collections.</param>
        public void OpenTeachBoxFor(IDeactivate parent, IDeviceModel deviceModel, SscType sscType, HintTextCollections hintTextCollections = null)
        {
            // Checked here as well as in the view model constructor, so the caller gets a message
            // that names the device model.
            if(!deviceModel.HasAdvancedTeachFunctions())
            {
                throw new System.InvalidOperationException($"{deviceModel} doesn't implement functions for advanced teaching.");
            }

            TeachBoxViewModel teachBoxViewModel = new TeachBoxViewModel(deviceModel, _windowManager, sscType, hintTextCollections, _helpTipService, _notificationService);
            // The teach box is hosted as the content of a resizable dialog that has only a Close
            // button. Leaving that dialog runs OnDeactivate.
            DialogViewModel dialogVm = new DialogViewModel(teachBoxViewModel.DisplayName, teachBoxViewModel, DialogSize.Variable, DefaultButtons.Close);

            _windowManager.ShowSelfClosingDialog(parent, dialogVm);
        }
    }
}
