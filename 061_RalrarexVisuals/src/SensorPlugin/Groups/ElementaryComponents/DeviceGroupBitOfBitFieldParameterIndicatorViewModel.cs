using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using System.Windows.Media;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Indicates the active state of a specific bit in a bit field parameter.
    /// </summary>
    public class DeviceGroupBitOfBitFieldParameterIndicatorViewModel : DeviceGroupTextAndStateIndicatorViewModel
    {
        #region Variables

        private readonly int _bitIndex;
        private IBitFieldParameter _parameter;
        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupBitOfBitFieldParameterIndicatorViewModel"/> class.
        /// </summary>
        /// <param name="parameter">The bit field parameter.</param>
        /// <param name="bitIndex">The index of the bit inside of the bit field that is to be indicated.</param>
        /// <param name="activeColor">The color to use when the bit is set.</param>
        /// <param name="inactiveColor">The color to use when the bit is not set.</param>
        public DeviceGroupBitOfBitFieldParameterIndicatorViewModel(
            IBitFieldParameter parameter, int bitIndex, Color activeColor, Color inactiveColor)
            : base(parameter.GetDescriptionForBitIndex(bitIndex))
        {
            // Must be set before Init, because Init reads the bit state through this index.
            _bitIndex = bitIndex;
            Init(parameter, activeColor, inactiveColor);
        }

        /// <summary>
        /// If overridden in a child class, must be called to save all data and/or properly 
        /// dispose of all resources. Following this call the object will be ready for disposal.
        /// </summary>
        public override void Dispose()
        {
            // Detaches the handler so the parameter no longer keeps this view model alive after
            // disposal.
            _parameter.ValueChanged -= Parameter_ValueChanged;
            base.Dispose();
        }

        private void Init(IBitFieldParameter parameter, Color activeColor, Color inactiveColor)
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));

            // State 1 is the set bit and state 0 the clear bit; UpdateActiveState only ever
            // produces these two values.
            States.Add(new StateIndicatorState<int>(1, string.Empty, activeColor));
            States.Add(new StateIndicatorState<int>(0, string.Empty, inactiveColor));

            // Sets the initial state before subscribing, so the indicator is correct even if the
            // value never changes.
            UpdateActiveState();

            _parameter.ValueChanged += Parameter_ValueChanged;
        }

        /// <summary>
        /// Comparing with false treats an unknown (null) bit state as set, so it shows the active
        /// color.
        /// </summary>
        private void UpdateActiveState() => SetStateValue(_parameter.GetStateForBitIndex(_bitIndex) != false ? 1 : 0);

        private void Parameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e) => UpdateActiveState();
        #endregion
    }
}
