using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// An implementation of the control <see cref="StateSelectionViewModelBase"/>, which presents as a combobox.
    /// </summary>
    public class StateSelectionComboViewModel : StateSelectionViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateSelectionComboViewModel"/> class.
        /// </summary>
        /// <param name="stateParameter">The state parameter used in the selection ui.</param>
        public StateSelectionComboViewModel(IStateParameter stateParameter)
            : base(stateParameter.EnumDeviceStates().Select(deviceState => new DeviceStateItem(deviceState)))
        { }
    }
}
