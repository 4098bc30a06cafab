/*
 * Adds a label to the hex value box: either the parameter's own title or a caller-supplied text,
 * with a colon appended. The parameter's title tooltip becomes the label's tooltip. The base
 * constructor runs first, so the hex box already exists when the label is set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.HexadecimalElements
{
    public class DeviceGroupTextAndHexTextBoxViewModel : DeviceGroupHexTextBoxViewModel
    {
        private string _descriptionToolTip;

        public DeviceGroupTextAndHexTextBoxViewModel(INumericParameter parameter)
            : base(parameter)
        {
            InitializeVariables(BuildTitle(parameter.Title), parameter);
        }

        public DeviceGroupTextAndHexTextBoxViewModel(string descriptionText, INumericParameter parameter)
            : base(parameter)
        {
            InitializeVariables(BuildTitle(descriptionText), parameter);
        }

        public string DescriptionToolTip
        {
            get => _descriptionToolTip;
            set => Set(ref _descriptionToolTip, value);
        }

        private void InitializeVariables(string descriptionText, INumericParameter parameter)
        {
            DescriptionText = descriptionText;
            DescriptionToolTip = parameter.TitleToolTip;
        }

        private string BuildTitle(string descriptionText)
        {
            // Example: "Gain" becomes "Gain:". A null or empty text gives an empty label rather
            // than a lone colon.
            return !descriptionText.IsNullOrEmpty() ? descriptionText + ":" : string.Empty;
        }
    }
}
