/*
 * Copies an indicator's displayed text to the clipboard, reading it through a callback at click
 * time so the latest value is used. Blank text copies nothing, and thin spaces are replaced with
 * ordinary spaces before the copy.
 */
using System;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared {
    public class CopyValueToClipboardButtonViewModel : PropertyChangedBase {
        private readonly IClipboard _clipboard;

        private readonly Func<string> _getDisplayedValueFunc;

        public CopyValueToClipboardButtonViewModel(IClipboard clipboard, Func<string> getDisplayedValueFunc) {
            _clipboard = clipboard;
            _getDisplayedValueFunc = getDisplayedValueFunc;
        }

        public void CopyValueToClipboard() {
            var value = _getDisplayedValueFunc.Invoke();

            if (string.IsNullOrWhiteSpace(value)) {
                return;
            }

            // Thin spaces, presumably digit-group separators in formatted numbers, become plain
            // spaces so the pasted text holds only ordinary characters.
            _clipboard.SetText(value.Replace(CultureUtils.ThinSpace, " "));
        }
    }
}
