/*
 * Shows one row of a linearisation table: an input and an output numeric parameter, each wrapped
 * in a value-box view model, plus a row label. The kind of value box for each parameter is chosen
 * when the row is built. If a parameter uses deferred write, its state-change event drives
 * ChangePending, which is true while either parameter holds a local, unwritten change. IsReadOnly
 * switches both boxes on or off together. Dispose releases both boxes and detaches the state
 * handlers.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Devices;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable
{
    public class LinearisationInputOutputViewModel : Screen, IDeviceDocComponent, IDisposable
    {
        /// <summary>
        /// Only updated by the state handler, so it stays false when neither parameter was
        /// subscribed for deferred write.
        /// </summary>
        private bool _changePending;
        private string _indexText;

        private readonly INumericParameter _inputParameter;
        private IValueBoxViewModel _inputValueVm;
        private bool _isReadOnly;
        private bool _isVisible;
        private readonly INumericParameter _outputParameter;
        private IValueBoxViewModel _outputValueVm;

        public LinearisationInputOutputViewModel(LinearisationTableParameter inputParameter, LinearisationTableParameter outputParameter, int index)
        {
            _inputParameter = inputParameter.Parameter;
            _outputParameter = outputParameter.Parameter;
            // The index is used as given, so index 3 becomes "3."; no offset is added here.
            IndexText = $"{index}.";
            InputValueVm = InitializeValueBox(inputParameter.Parameter);
            OutputValueVm = InitializeValueBox(outputParameter.Parameter);

            // Only deferred-write parameters are watched, because only they can sit in a locally
            // changed state that ChangePending should show.
            if (inputParameter.UseDeferredWrite)
            {
                _inputParameter.VariableStateChanged += Parameter_VariableStateChanged;
            }

            if (outputParameter.UseDeferredWrite)
            {
                _outputParameter.VariableStateChanged += Parameter_VariableStateChanged;
            }
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                // Caliburn's Set returns false when the value is unchanged, so the boxes are only
                // touched on a real change.
                if (!Set(ref _isReadOnly, value)) return;

                InputValueVm.IsEnabled = !_isReadOnly;
                OutputValueVm.IsEnabled = !_isReadOnly;
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => Set(ref _isVisible, value);
        }

        public string IndexText
        {
            get => _indexText;
            set => Set(ref _indexText, value);
        }

        public IValueBoxViewModel InputValueVm
        {
            get => _inputValueVm;
            set => Set(ref _inputValueVm, value);
        }

        public IValueBoxViewModel OutputValueVm
        {
            get => _outputValueVm;
            set => Set(ref _outputValueVm, value);
        }

        public bool ChangePending
        {
            get => _changePending;
            set => Set(ref _changePending, value);
        }

        public void Dispose()
        {
            (InputValueVm as IDisposable)?.Dispose();
            (OutputValueVm as IDisposable)?.Dispose();

            _inputParameter.VariableStateChanged -= Parameter_VariableStateChanged;
            _outputParameter.VariableStateChanged -= Parameter_VariableStateChanged;
        }

        public void UpdateDisplayedValues()
        {
            InputValueVm?.UpdateDisplayedValue();
            OutputValueVm?.UpdateDisplayedValue();
        }

        /// <summary>
        /// Sender and state are ignored; both parameters are re-read so a change on one cannot
        /// clear a pending change on the other.
        /// </summary>
        private void Parameter_VariableStateChanged(object sender, IVariableState e)
        {
            UpdateChangePending();
        }

        private void UpdateChangePending()
        {
            // For example, an input that is LocallyChanged and an output that is not still gives
            // true.
            ChangePending = _inputParameter.VariableState == VariableState.LocallyChanged ||
                            _outputParameter.VariableState == VariableState.LocallyChanged;
        }

        /// <summary>
        /// Hexadecimal format is checked first, so a hex parameter that also has a display mapping
        /// function still gets a HexBoxViewModel.
        /// </summary>
        private IValueBoxViewModel InitializeValueBox(INumericParameter parameter)
        {
            IValueBoxViewModel viewModel;
            if (parameter.NumberFormat == NumberFormat.HexaDecimal)
            {
                viewModel = new HexBoxViewModel(parameter);
            }
            else if (parameter is IHaveDisplayMappingFunction)
            {
                viewModel = new NumericMappingBoxViewModel(parameter);
            }
            else
            {
                viewModel = new NumericBoxViewModel(parameter);
            }

            // Filled at once so the row shows current values before UpdateDisplayedValues is ever
            // called.
            viewModel.UpdateDisplayedValue();
            return viewModel;
        }
    }
}
