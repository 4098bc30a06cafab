/*
 * Resolves either a product id or a nullable article id to a string, in a language that defaults
 * to English; article id providers are registered through a separate call.
 */
using Ralrarex.Common.Resources;

namespace Ralrarex.Common.Services.LorsavoUri
{
    public interface ILorsavoUriService
    {
        void RegisterArticleIdProvider(IArticleIdProvider articleIdProvider);
        string Resolve(string productId, LanguageEnum language = LanguageEnum.English);
        string Resolve(int? articleId, LanguageEnum language = LanguageEnum.English);
    }
}
