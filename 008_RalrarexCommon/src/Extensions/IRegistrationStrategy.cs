namespace Ralrarex.Common.Extensions
{
    /// <summary>
    /// Starts the acquisition of an add-on's licence, e.g. by opening its shop page.
    /// </summary>
    public interface IRegistrationStrategy
    {
        string DisplayName { get; }

        void Register();
    }
}
