/*
 * Maps text ids to strings, filled either from IODD text definitions or from the standard-unit
 * text collection. Lookups of unknown ids store a bracketed id as the text and log a warning.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.Iodd.Loader.V1_1_0;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Import.IoLink;

public class TextRefTable
{
    private static readonly ILogger                _logger = Logger<TextRefTable>.Create();
    public                  Dictionary<string,string> Items;

    public TextRefTable(Loader.V1_1_3.TextDefinitionT[] textItems)
    {
        if (textItems == null)
        {
            throw new ArgumentNullException(nameof(textItems));
        }

        Items = new Dictionary<string, string>();

        foreach (var textItem in textItems)
        {
            // A duplicate id keeps the last value seen.
            Items[textItem.id] = textItem.value;
        }
    }

    public TextRefTable(IODDStandardUnitDefinitionsExternalTextCollectionPrimaryLanguageText[] textItems)
    {
        if (textItems == null)
        {
            throw new ArgumentNullException(nameof(textItems));
        }

        Items = new Dictionary<string, string>();

        foreach (var textItem in textItems)
        {
            Items[textItem.id] = textItem.value;
        }
    }

    /// <summary>
    /// For example, a missing id T1 is stored as "[T1]" and returned. Because it is now stored, the
    /// warning appears only on the first lookup.
    /// </summary>
    public string? GetString(string? textId)
    {
        if (textId == null)
        {
            return null;
        }

        if (!Items.ContainsKey(textId))
        {
            var s = "[" + textId + "]";
            Items[textId] = s;

            _logger.Warning("TextId not found '" + textId + "'.");
        }

        return Items[textId];
    }
}
