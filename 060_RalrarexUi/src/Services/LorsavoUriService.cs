using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.App;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.LorsavoUri;
using Ralrarex.Common.Utils;

namespace Ralrarex.Ui.Services;

/// <summary>
/// The address of a product's page on the maker's web site, from the setting ProductPageUri, in
/// which {language} stands for the language code and {articleId} for the product's article id. A
/// product id (article number) is resolved to its article id by the registered providers.
/// </summary>
public class LorsavoUriService : ILorsavoUriService
{
    private readonly AppSettings _appSettings;
    private readonly List<IArticleIdProvider> _articleIdProviders = new();

    public LorsavoUriService(AppSettings appSettings)
    {
        _appSettings = appSettings;
    }

    public void RegisterArticleIdProvider(IArticleIdProvider articleIdProvider)
    {
        _articleIdProviders.Add(articleIdProvider);
    }

    public string Resolve(string productId, LanguageEnum language = LanguageEnum.English)
    {
        return Resolve(_articleIdProviders.Select(provider => provider.GetArticleId(productId)).FirstOrDefault(id => id != null), language);
    }

    public string Resolve(int? articleId, LanguageEnum language = LanguageEnum.English)
    {
        var template = _appSettings.Get("ProductPageUri");
        if (articleId == null || string.IsNullOrEmpty(template))
        {
            return null;
        }

        return template.Replace("{language}", language.GetDescription()).Replace("{articleId}", articleId.Value.ToString());
    }
}
