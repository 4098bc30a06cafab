/*
 * Builds the view model for one safety module's configuration view by splitting a
 * SafetyModuleConfiguration into two SafetyParameterBlockViewModel instances. One block gets the
 * communication parameters and signature, and the other gets the application parameters and
 * signature; the two titles are copied alongside. The constructor runs Initialize, so both blocks
 * exist before any other member is used. AssignService, ChangeConfigurationState and Dispose
 * forward to both blocks, while UpdateSrdoState reaches only the communication block. Both blocks
 * share the same window manager, parameter-changed callback and clipboard.
 */
using System;
using System.Windows;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety
{
    public class SafetyConfigurationModuleViewModel : PropertyChangedBase, IDeviceDocComponent, IDisposable
    {
        private readonly IClipboard _clipboard;
        private readonly Action _parameterChangedAction;
        private readonly SafetyModuleConfiguration _safetyModuleConfiguration;
        private readonly IWindowManager _windowManager;
        private SafetyParameterBlockViewModel _applicationParameterBlockVm;
        private string _applicationTitle;
        private SafetyParameterBlockViewModel _communicationParameterBlockVm;
        private string _communicationTitle;

        public BindableCollection<SafetyParameterViewModel> SafetyParameters { get; } = new BindableCollection<SafetyParameterViewModel>();
        /// <summary>
        /// The dependencies are stored before Initialize runs because Initialize reads all four of
        /// them to build the blocks.
        /// </summary>
        public SafetyConfigurationModuleViewModel(IWindowManager windowManager, SafetyModuleConfiguration safetyModuleConfiguration, Action parameterChangedAction, IClipboard clipboard)
        {
            _windowManager = windowManager;
            _safetyModuleConfiguration = safetyModuleConfiguration;
            _parameterChangedAction = parameterChangedAction;
            _clipboard = clipboard;
            Initialize();
        }

        public SafetyParameterBlockViewModel ApplicationParameterBlockVm
        {
            get => _applicationParameterBlockVm;
            // Caliburn's Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set => Set(ref _applicationParameterBlockVm, value);
        }

        public SafetyParameterBlockViewModel CommunicationParameterBlockVm
        {
            get => _communicationParameterBlockVm;
            set => Set(ref _communicationParameterBlockVm, value);
        }

        public string ApplicationTitle
        {
            get => _applicationTitle;
            set => Set(ref _applicationTitle, value);
        }

        public string CommunicationTitle
        {
            get => _communicationTitle;
            set => Set(ref _communicationTitle, value);
        }

        /// <summary>
        /// Both blocks are created in the constructor, so after normal construction neither is null
        /// here.
        /// </summary>
        public void Dispose()
        {
            CommunicationParameterBlockVm.Dispose();
            ApplicationParameterBlockVm.Dispose();
        }

        /// <summary>
        /// Both blocks receive the same parameter-changed Action, so an edit in either block
        /// reports through the single callback given to the constructor. Apart from their lists,
        /// signatures and titles, the two blocks differ only in the boolean argument: true for the
        /// communication block, false for the application block.
        /// </summary>
        public void Initialize()
        {
            CommunicationParameterBlockVm = new SafetyParameterBlockViewModel(_windowManager, _safetyModuleConfiguration.CommunicationParameters, _safetyModuleConfiguration.CommunicationSignature, true, _parameterChangedAction, _clipboard);
            ApplicationParameterBlockVm = new SafetyParameterBlockViewModel(_windowManager, _safetyModuleConfiguration.ApplicationParameters, _safetyModuleConfiguration.ApplicationSignature, false, _parameterChangedAction, _clipboard);
            CommunicationTitle = _safetyModuleConfiguration.CommunicationTitle;
            ApplicationTitle = _safetyModuleConfiguration.ApplicationTitle;
        }

        /// <summary>
        /// The same INmtService instance is handed to both blocks.
        /// </summary>
        public void AssignService(INmtService service)
        {
            CommunicationParameterBlockVm.AssignService(service);
            ApplicationParameterBlockVm.AssignService(service);
        }

        public void ChangeConfigurationState(bool enabled)
        {
            CommunicationParameterBlockVm.ChangeConfigurationState(enabled);
            ApplicationParameterBlockVm.ChangeConfigurationState(enabled);
        }

        /// <summary>
        /// Only the communication block is refreshed here, because the application block is never
        /// asked to update an SRDO state.
        /// </summary>
        public void UpdateSrdoState()
        {
            CommunicationParameterBlockVm.UpdateSrdoActivationState();
        }
    }
}
