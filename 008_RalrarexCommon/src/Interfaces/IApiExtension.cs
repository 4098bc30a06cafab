namespace Ralrarex.Common.Interfaces
{
    /// <summary>
    /// Marks an optional capability that a device API offers through its Extensions, such as
    /// user authentication.
    /// </summary>
    public interface IApiExtension
    {
    }
}
