namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    /// To provide <see cref="Visuals.UserControls.ButtonWithConfirmation"/> usage.
    /// </summary>
    public interface IHaveCopyValueToClipboardButton
    {
        /// <summary>
        /// View model for the copy button that asks for confirmation first.
        /// </summary>
        CopyValueToClipboardButtonViewModel CopyValueToClipboardButtonViewModel { get; }
    }
}
