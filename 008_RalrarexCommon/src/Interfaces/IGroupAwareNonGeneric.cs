namespace Ralrarex.Common.Interfaces;

/// <summary>
/// Marks a view model that group members attach to through <see cref="IGroupAware{TInterface}"/>.
/// </summary>
public interface IGroupAware
{
}
