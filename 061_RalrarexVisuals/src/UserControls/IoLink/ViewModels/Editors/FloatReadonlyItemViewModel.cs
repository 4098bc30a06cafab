/*
 * Read-only view of a nullable float variable. It copies the device value locally and shows it
 * either as a matching single value's name or through the float display-format handler.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class FloatReadonlyItemViewModel : ValueViewModel
    {
        private readonly IFloatDisplayFormatHandler _displayFormatHandler;
        private readonly ISensorVariable<float?> _variable;
        private float? _localValue;

        public FloatReadonlyItemViewModel(
            ISensorVariable<float?> variable,
            IFloatDisplayFormatHandler displayFormatHandler)
            : base(variable)
        {
            _variable = variable;
            _displayFormatHandler = displayFormatHandler;
            Initialize();
        }

        protected override bool IsLocalValueNull()
        {
            return !_localValue.HasValue;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            // Unlike the editable float editors, a null device value never counts as equal here,
            // even when the local value is also null.
            return _variable.Value != null && _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            if (_localValue.HasValue == false)
            {
                return string.Empty;
            }

            // Named single values win over numeric formatting, as in the editable variants.
            if (_variable.Item.GetSingleValues().TryFindMatchForValue(_localValue.Value, out var matchingKey))
            {
                return matchingKey.Name;
            }

            return _displayFormatHandler.FormatForDisplay(_localValue);
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }
    }
}
