/*
 * Value view for items that carry no value. It passes a null variable to the base, always reports
 * a null local value equal to the device, and displays nothing.
 */
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class NoValueEditorViewModel : ValueViewModel
    {
        public NoValueEditorViewModel()
            : base(null)
        {
        }

        protected override bool IsLocalValueNull()
        {
            return true;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            return true;
        }

        protected override string GetDisplayedValue()
        {
            return string.Empty;
        }

        protected override void ReadFromVariableInternal()
        {
        }
    }
}
