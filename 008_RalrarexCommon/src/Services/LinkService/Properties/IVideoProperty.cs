/*
 * Keyed property contract that tests whether a given object value matches it.
 */
namespace Ralrarex.Common.Services.LinkService.Properties
{
    public interface IVideoProperty
    {
        string Key { get; }
        bool Matches(object value);
    }
}
