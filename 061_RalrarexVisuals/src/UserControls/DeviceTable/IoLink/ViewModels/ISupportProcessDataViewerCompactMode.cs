/*
 * Receives the on or off state of the process data viewer's compact mode.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
    public interface ISupportProcessDataViewerCompactMode
    {
        void HandleCompactMode(bool compactModeEnabled);
    }
}
