/*
 * Shows a numeric device parameter in a hexadecimal value box. The constructor creates a
 * HexBoxViewModel, subscribes to its input-started and input-handled events, and fills in the
 * displayed value. Those events set and clear the inherited _handlingInput flag, and the variable
 * state is recomputed after each handled input. Read-only changes and access restrictions both
 * keep the box enabled exactly when the component is not read-only.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.HexadecimalElements
{
    public class DeviceGroupHexTextBoxViewModel : DeviceGroupComponentBase
    {
        public DeviceGroupHexTextBoxViewModel(INumericParameter parameter)
            : base(parameter)
        {
            InitializeVariables(parameter);
        }

        public IValueBoxViewModel ValueBoxVm { get; private set; }

        public string DisplayText
        {
            // Returns null when no value box exists.
            get => ValueBoxVm?.GetText();

            set
            {
                if (ValueBoxVm == null)
                {
                    return;
                }

                // The text is written first and then confirmed on the box.
                ValueBoxVm.SetText(value, false);
                ValueBoxVm.InputConfirmed();
            }
        }

        public override bool IsReadOnly
        {
            get => base.IsReadOnly;
            set
            {
                base.IsReadOnly = value;
                if (ValueBoxVm != null)
                {
                    ValueBoxVm.IsEnabled = !IsReadOnly;
                }
            }
        }

        /// <summary>
        /// Reads and writes go straight to the box without a null check, so they rely on the box
        /// the constructor creates.
        /// </summary>
        public Unit Unit
        {
            get => ValueBoxVm.Unit;
            set => ValueBoxVm.Unit = value;
        }

        public override void Dispose()
        {
            (ValueBoxVm as IDisposable)?.Dispose();
            ValueBoxVm?.Do(x => x.InputHandlingStarted -= ValueBoxVm_InputHandlingStarted);
            ValueBoxVm?.Do(x => x.InputHandled -= ValueBoxVm_InputHandled);
            base.Dispose();
        }

        public override void RestrictDeviceAccess(bool isRestricted)
        {
            base.RestrictDeviceAccess(isRestricted);

            if (ValueBoxVm != null)
            {
                // The base call can change IsReadOnly, so the box's enabled state is synced again
                // after it.
                ValueBoxVm.IsEnabled = !IsReadOnly;
            }
        }

        public override void UpdateDisplayedValues()
        {
            ValueBoxVm?.UpdateDisplayedValue();
        }

        private void InitializeVariables(INumericParameter parameter)
        {
            ValueBoxVm = new HexBoxViewModel(parameter);

            ValueBoxVm.InputHandlingStarted += ValueBoxVm_InputHandlingStarted;
            ValueBoxVm.InputHandled += ValueBoxVm_InputHandled;

            UpdateDisplayedValues();
        }

        private void ValueBoxVm_InputHandlingStarted(object sender, EventArgs e)
        {
            // Set while the box processes input, and cleared in the handler below.
            _handlingInput = true;
        }

        private void ValueBoxVm_InputHandled(object sender, EventArgs e)
        {
            _handlingInput = false;
            // The flag is cleared before the state update runs.
            UpdateVariableState();
        }
    }
}
