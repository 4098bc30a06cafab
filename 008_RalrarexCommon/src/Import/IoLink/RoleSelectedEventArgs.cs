namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Carries the menu set of the user role just selected.
/// </summary>
public class RoleSelectedEventArgs : EventArgs
{
    public RoleSelectedEventArgs(MenuSet menuSet)
    {
        MenuSet = menuSet;
    }

    public MenuSet MenuSet { get; }
}
