using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// An implementation of the BUI <see cref="StateSelectionViewModelBase"/>, which presents as radio buttons.
    /// </summary>
    public class StateSelectionRadioViewModel : StateSelectionViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateSelectionRadioViewModel"/> class.
        /// </summary>
        /// <param name="stateParameter">The state parameter used in the selection ui.</param>
        public StateSelectionRadioViewModel(IStateParameter stateParameter)
            : base(stateParameter.EnumDeviceStates().Select(deviceState => new DeviceStateItem(deviceState)))
        { }
    }
}
