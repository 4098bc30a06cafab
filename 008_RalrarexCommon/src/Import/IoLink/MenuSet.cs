namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Menu sets for user roles.
/// </summary>
public enum MenuSet
{
    Observer,
    Maintenance,
    Specialist,
    /// <summary>
    /// The menus a view shows before a role is chosen: the default parameter menu of the
    /// description (its specialist menus, else its first role's).
    /// </summary>
    VersionSpecific,
    /// <summary>
    /// Every menu the description gives, which is what its specialist role sees (the default
    /// parameter menu); the dashboard offers its items as sources.
    /// </summary>
    All
}
