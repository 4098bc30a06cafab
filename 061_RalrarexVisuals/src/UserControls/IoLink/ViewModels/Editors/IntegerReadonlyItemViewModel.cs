/*
 * Read-only view of a nullable long variable. It copies the device value and displays it as a
 * matching single value's name, or through the integer display-format handler. Here
 * `Nullable.Equals` treats two nulls as equal.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class IntegerReadonlyItemViewModel : ValueViewModel
    {
        private readonly IIntegerDisplayFormatHandler _displayFormatHandler;
        private readonly ISensorVariable<long?> _variable;
        private long? _localValue;

        public IntegerReadonlyItemViewModel(
            ISensorVariable<long?> variable,
            IIntegerDisplayFormatHandler displayFormatHandler)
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
            return _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            if (_localValue.HasValue == false)
            {
                return string.Empty;
            }

            // Named single values take precedence over formatted numbers.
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
