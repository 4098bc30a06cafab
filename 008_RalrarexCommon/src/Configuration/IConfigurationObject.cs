namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// Marks a class that <see cref="IConfigurationService"/> stores. Such a class carries a fixed
    /// [Guid] as its identity and may name its folder below the configuration root through a static
    /// string property Location.
    /// </summary>
    public interface IConfigurationObject
    {
    }
}
