/*
 * Shows an unsigned integer variable read-only. Each update copies the variable's value. The
 * display then prefers the name of a matching single value and otherwise formats the number with
 * the injected IUIntegerDisplayFormatHandler. The single values are listed before Initialize runs,
 * since Initialize already formats the value.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class UIntegerReadonlyItemViewModel : ValueViewModel
    {
        private readonly IUIntegerDisplayFormatHandler _displayFormatHandler;
        private readonly List<ISingleValue> _singleValues;
        private readonly ISensorVariable<ulong?> _variable;
        private ulong? _localValue;

        public UIntegerReadonlyItemViewModel(ISensorVariable<ulong?> variable, IUIntegerDisplayFormatHandler displayFormatHandler)
            : base(variable)
        {
            _variable = variable;
            _displayFormatHandler = displayFormatHandler;
            _singleValues = variable.Item.GetSingleValues().ToList();

            Initialize();
        }

        protected override bool IsLocalValueNull()
        {
            return _localValue == null;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            // Lifted == on nullables: two nulls are equal, null and a number are not.
            return _localValue == _variable.Value;
        }

        protected override string GetDisplayedValue()
        {
            // Null shows as empty text without consulting the handler.
            if (_localValue == null)
            {
                return string.Empty;
            }

            if (_singleValues.TryFindMatchForValue(_localValue.Value, out var matchingSingleValue))
            {
                return matchingSingleValue.Name;
            }

            return _displayFormatHandler.FormatForDisplay(_localValue);
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }
    }
}
