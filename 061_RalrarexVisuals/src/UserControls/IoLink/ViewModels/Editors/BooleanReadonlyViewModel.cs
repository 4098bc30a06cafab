/*
 * Shows a nullable boolean device variable as a read-only value. ReadFromVariableInternal copies
 * the variable's value into _localValue, and the other overrides answer the ValueViewModel base
 * from that copy: whether it is null, whether it still equals the device value, and what text to
 * show.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class BooleanReadonlyViewModel : ValueViewModel
    {
        private readonly IBooleanDisplayFormatHandler _displayFormatHandler;
        private readonly ISensorVariable<bool?> _variable;
        private bool? _localValue;

        public BooleanReadonlyViewModel(ISensorVariable<bool?> variable, IBooleanDisplayFormatHandler displayFormatHandler)
            : base(variable)
        {
            _variable = variable;
            _displayFormatHandler = displayFormatHandler;
            Initialize();
        }

        protected override bool IsLocalValueNull()
        {
            return _localValue == null;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            // Nullable<bool>.Equals treats two nulls as equal, so an unset copy of an unset device
            // value does not count as a difference.
            return _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            if (!_localValue.HasValue)
            {
                return _displayFormatHandler.FormatForDisplay(null);
            }

            // A value with a named entry among the item's single values shows that name instead of
            // the handler's text. For example, true shows the name of its matching entry. A null
            // value never gets here, because the check above returns first.
            if (Variable.Item.GetSingleValues().TryFindMatchForValue(_localValue.Value, out ISingleValue matchingSv))
            {
                return matchingSv.Name;
            }

            return _displayFormatHandler.FormatForDisplay(_localValue);
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }
    }
}
