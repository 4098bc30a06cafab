/*
 * Shows one or two boolean parameters as a two-column state row. Each parameter's value is mapped
 * to state 1 or 0 and written into column 0 (left parameter) or column 1 (right parameter). This
 * happens once at construction and again on each ValueChanged event. The constructor sets the
 * fields and headers before Init subscribes, and Dispose removes the subscriptions before
 * disposing the parameters.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.TwoColumnState
{
    public class DeviceGroupTwoColumnBooleanStateIndicatorViewModel : DeviceGroupTwoColumnStateIndicatorViewModel
    {
        private readonly IBooleanParameter _parameterLeft;
        private readonly IBooleanParameter? _parameterRight;

        /// <summary>
        /// parameterLeft is required and a null value throws ArgumentNullException. parameterRight
        /// is optional, and HasRightColumn is set only when it is supplied. The headers become
        /// visible if either header text is non-empty, and both are then assigned even if one of
        /// them is null.
        /// </summary>
        public DeviceGroupTwoColumnBooleanStateIndicatorViewModel(string stateText, string leftColumnText, string rightColumnText, IBooleanParameter parameterLeft, IBooleanParameter? parameterRight, string? columnHeaderLeft = null, string? columnHeaderRight = null)
            : base(stateText, leftColumnText, rightColumnText)
        {
            _parameterLeft = parameterLeft ?? throw new ArgumentNullException(nameof(parameterLeft));

            if (parameterRight != null)
            {
                _parameterRight = parameterRight;
                HasRightColumn = true;
            }

            if (!string.IsNullOrEmpty(columnHeaderLeft)
                || !string.IsNullOrEmpty(columnHeaderRight))
            {
                HeaderVisibility = System.Windows.Visibility.Visible;
                StateColumnHeaderLeft = columnHeaderLeft;
                StateColumnHeaderRight = columnHeaderRight;
            }

            // Runs last, so both fields are already set when the handlers are attached and the
            // initial states are written.
            Init();
        }

        public override void Dispose()
        {
            // Each handler is detached before its parameter is disposed. The row disposes the
            // parameters it was given, so callers must not use them after disposing the row.
            _parameterLeft.ValueChanged -= ParameterLeft_ValueChanged;
            _parameterLeft.Dispose();

            if (_parameterRight != null)
            {
                _parameterRight.ValueChanged -= ParameterRight_ValueChanged;
                _parameterRight.Dispose();
            }

            base.Dispose();
        }

        private void Init()
        {
            _parameterLeft.ValueChanged += ParameterLeft_ValueChanged;

            if (_parameterRight != null)
            {
                _parameterRight.ValueChanged += ParameterRight_ValueChanged;
            }

            // Unlike the rows built in InputSignalViewModel, these states carry text labels, and
            // state 1 is added before state 0.
            States.Add(new StateIndicatorState<int>(1, "Active", SignalColors.ActiveColor));
            States.Add(new StateIndicatorState<int>(0, "Inactive", SignalColors.InActiveColor));

            // Any value that does not equal false maps to 1, and false maps to 0. The first
            // argument is the column: 0 for the left parameter, 1 for the right.
            UpdateActiveState(0, _parameterLeft.Value != false ? 1 : 0);

            if (_parameterRight != null)
            {
                UpdateActiveState(1, _parameterRight.Value != false ? 1 : 0);
            }
        }

        private void UpdateActiveState(int index, int value)
        {
            SetStateValue(index, value);
        }

        private void ParameterLeft_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            UpdateActiveState(0, _parameterLeft.Value != false ? 1 : 0);
        }

        private void ParameterRight_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            // The null-forgiving operator holds because this handler is subscribed only when
            // _parameterRight is non-null.
            UpdateActiveState(1, _parameterRight!.Value != false ? 1 : 0);
        }
    }
}
