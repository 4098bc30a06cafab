using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// A product of the catalog: its name, article number, family, image, its technical data
/// attributes and the groups (name and attribute ids) they are shown in.
/// </summary>
public class ProductInfo
{
    [JsonProperty("ArticleNumber")]
    private string _articleNumber;

    [JsonProperty("Family")]
    private string _family;

    [JsonProperty("TechnicalDataGroups")]
    private Dictionary<string, List<ushort>> _technicalDataGroups;

    public int Id { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// The product's place in the catalog; a product without one is not shown in the tree.
    /// </summary>
    public string Path { get; set; }

    public string ImageName { get; set; }

    public DeviceModel DeviceModel { get; set; }

    public string GetArticleNumber() => _articleNumber;

    public string GetFamily() => _family;

    public IEnumerable<KeyValuePair<string, List<ushort>>> GetTechnicalDataGroups()
    {
        return _technicalDataGroups ?? Enumerable.Empty<KeyValuePair<string, List<ushort>>>();
    }

    /// <summary>
    /// Keeps the first label and the first value of each language of the attribute, so a language
    /// given twice is shown once.
    /// </summary>
    public static void FilterAttributeLanguages(DeviceAttribute attribute)
    {
        attribute.Label = attribute.Label?.GroupBy(label => label.lang).Select(g => g.First()).ToList();
        attribute.Value = attribute.Value?.GroupBy(value => value.lang).Select(g => g.First()).ToList();
    }
}

/// <summary>
/// The technical data of a product.
/// </summary>
public class DeviceModel
{
    public List<DeviceAttribute> Attributes { get; set; } = new();
}

/// <summary>
/// One technical data attribute: its labels and values, each in a language (1: English).
/// </summary>
public class DeviceAttribute
{
    public ushort ID { get; set; }

    public List<AttributeLabel> Label { get; set; }

    public List<AttributeValue> Value { get; set; }
}

public class AttributeLabel
{
    public byte lang { get; set; }

    public string Entry { get; set; }
}

/// <summary>
/// The value of an attribute in one language; each entry is a formatted text (lines separated by
/// "|", or an HTML list).
/// </summary>
public class AttributeValue
{
    public byte lang { get; set; }

    public List<AttributeValueEntry> Entry { get; set; }
}

public class AttributeValueEntry
{
    public string Formatted { get; set; }
}
