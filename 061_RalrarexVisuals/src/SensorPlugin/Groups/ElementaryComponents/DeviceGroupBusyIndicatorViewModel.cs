using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Displays the busy animation.
    /// </summary>
    public class DeviceGroupBusyIndicatorViewModel : DeviceGroupComponentBase
    {
        /// <summary>
        /// Backs a bindable tool tip; null means no tool tip is shown.
        /// </summary>
        private string? _toolTip;

        /// <summary>
        /// Gets or sets the tool tip of the control.
        /// </summary>
        public string? ToolTip
        {
            get => _toolTip;
            set => Set(ref _toolTip, value);
        }
    }
}
