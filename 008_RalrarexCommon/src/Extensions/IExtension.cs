namespace Ralrarex.Common.Extensions
{
    /// <summary>
    /// An add-on that is usable only with a licence for its product key.
    /// </summary>
    public interface IExtension
    {
        string ProductKey { get; }

        ExtensionDescription ExtensionDescription { get; }

        /// <summary>
        /// How a user acquires the licence; null where the add-on is not available.
        /// </summary>
        IRegistrationStrategy RegistrationStrategy { get; }
    }
}
