/*
 * Lists the conditions or origins an editor item's value can have.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public enum ItemState
    {
        Empty,
        DefaultValue,
        SyncWithDevice,
        LocallyChanged,
        LoadedFromFile,
        Error,
    }
}
