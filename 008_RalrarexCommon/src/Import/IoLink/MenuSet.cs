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
    VersionSpecific
}
