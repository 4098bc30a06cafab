/*
 * Exposes a read-only subtitle string.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IHaveSubTitle
    {
        string SubTitle { get; }
    }
}
