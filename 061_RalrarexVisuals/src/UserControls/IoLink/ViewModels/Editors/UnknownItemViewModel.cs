/*
 * An editor with no variable: it passes null to the base, so no events are subscribed. It reports
 * its value as null and never equal to the device, shows empty text, and its Apply and parsing do
 * nothing.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class UnknownItemViewModel : ValueEditorViewModel
    {
        public UnknownItemViewModel()
            : base(null)
        {
        }

        protected override bool IsLocalValueNull()
        {
            return true;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            return false;
        }

        protected override string GetDisplayedValue()
        {
            return string.Empty;
        }

        protected override void ReadFromVariableInternal()
        {
        }

        public override void Apply()
        {
        }

        protected override string ParseAndValidateValueInternal(string value)
        {
            return null;
        }
    }
}
