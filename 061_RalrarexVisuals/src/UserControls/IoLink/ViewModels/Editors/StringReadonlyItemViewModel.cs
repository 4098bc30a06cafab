/*
 * Shows a string sensor variable without editing. The value is copied from the variable on each
 * update. When it matches one of the item's single values, that entry's name is shown instead of
 * the raw text.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class StringReadonlyItemViewModel : ValueViewModel
    {
        private readonly List<ISingleValue> _singleValues;
        private readonly ISensorVariable<string> _variable;
        private string _localValue;

        public StringReadonlyItemViewModel(ISensorVariable<string> variable)
            : base(variable)
        {
            _variable = variable;
            // The single values are listed once and must be set before Initialize, because
            // Initialize already calls GetDisplayedValue, which searches them.
            _singleValues = variable.Item.GetSingleValues().ToList();

            Initialize();
        }

        protected override bool IsLocalValueNull()
        {
            return _localValue == null;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            return _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            if (string.IsNullOrEmpty(_localValue))
            {
                return string.Empty;
            }

            if (_singleValues.TryFindMatchForValue(_localValue, out var matchingSingleValue))
            {
                return matchingSingleValue.Name;
            }

            return _localValue;
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }
    }
}
