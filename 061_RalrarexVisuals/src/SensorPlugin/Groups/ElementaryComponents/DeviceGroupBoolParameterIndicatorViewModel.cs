using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using System.Windows.Media;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Indicates the boolean state of a parameter.
    /// </summary>
    public class DeviceGroupBoolParameterIndicatorViewModel : DeviceGroupTextAndStateIndicatorViewModel
    {
        #region Variables

        private IBooleanParameter _parameter;
        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupBoolParameterIndicatorViewModel"/> class.
        /// </summary>
        /// <param name="parameter">The boolean parameter.</param>
        /// <param name="activeColor">The <see cref="Color"/> to use when the parameter is "true".</param>
        /// <param name="inactiveColor">The <see cref="Color"/> to use when the parameter is "false".</param>
        public DeviceGroupBoolParameterIndicatorViewModel(
            IBooleanParameter parameter, Color activeColor, Color inactiveColor)
            : base(parameter.Title)
        {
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

        private void Init(IBooleanParameter parameter, Color activeColor, Color inactiveColor)
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));

            // State 1 stands for true and state 0 for false, matching the values UpdateActiveState
            // produces.
            States.Add(new StateIndicatorState<int>(1, "Active", activeColor));
            States.Add(new StateIndicatorState<int>(0, "Inactive", inactiveColor));

            // Sets the initial state before subscribing, so the indicator is correct even if the
            // value never changes.
            UpdateActiveState();
            _parameter.ValueChanged += Parameter_ValueChanged;
        }

        /// <summary>
        /// Comparing with false treats a null value as true, so an unknown value shows the active
        /// color.
        /// </summary>
        private void UpdateActiveState() => SetStateValue(_parameter.Value != false ? 1 : 0);

        private void Parameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e) => UpdateActiveState();
        #endregion
    }
}
