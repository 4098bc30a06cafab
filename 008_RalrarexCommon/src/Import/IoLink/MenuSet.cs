namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Menu sets for user roles.
/// </summary>
public enum MenuSet
{
    Observer,
    Maintenance,
    Specialist
}
