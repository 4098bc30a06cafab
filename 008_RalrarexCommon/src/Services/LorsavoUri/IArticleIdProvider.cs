/*
 * Maps a product id to an article id, which may be null.
 */
namespace Ralrarex.Common.Services.LorsavoUri
{
    public interface IArticleIdProvider
    {
        int? GetArticleId(string productId);
    }
}
