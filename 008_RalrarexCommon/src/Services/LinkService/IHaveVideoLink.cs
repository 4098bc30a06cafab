/*
 * Contract for an item that refers to a video link by its string id.
 */
namespace Ralrarex.Common.Services.LinkService
{
    public interface IHaveVideoLink
    {
        string VideoLinkId { get; }
    }
}
