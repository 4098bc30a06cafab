/*
 * Builds, for one technical data group of a product, a map from attribute label to display lines
 * in a single language (default 1). For each attribute id in the group, matching attributes of the
 * device model have their languages filtered. Then the label and the formatted values in that
 * language are read, split into lines and list items, and stripped of HTML tags.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Caliburn.Micro;
using MoreLinq;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs
{
    public class TechnicalDataViewModel : PropertyChangedBase
    {
        public TechnicalDataViewModel(ProductInfo entry, string groupName, List<ushort> groupEntries, byte language = 1)
        {
            Name = groupName;
            Initialize(entry, groupEntries, language);
        }

        public string Name { get; }

        public Dictionary<string, List<string>> Entries { get; private set; }

        private void Initialize(ProductInfo entry, List<ushort> groupEntries, byte language)
        {
            // Without a device model the entries are empty, and DeviceViewModel then drops the
            // whole group.
            if (entry.DeviceModel == null)
            {
                Entries = new Dictionary<string, List<string>>();
                return;
            }

            var entries = new Dictionary<string, List<string>>();
            foreach (var dataEntry in groupEntries)
            {
                entry
                    .DeviceModel.Attributes
                    .Where(a => a.ID == dataEntry)
                    .ForEach(a =>
                    {
                        ProductInfo.FilterAttributeLanguages(a);

                        var title = a.Label?.FirstOrDefault(l => l.lang == language)?.Entry;

                        // Null value entries and null formatted strings are skipped. A pipe
                        // becomes a line break before the list split, so "A|B" turns into "A\nB".
                        var stringValues = a.Value
                            .Where(v => v.lang == language && v.Entry != null)
                            .SelectMany(v => v.Entry)
                            .Select(e => e?.Formatted?.Replace("|", "\n"))
                            .Where(f => f != null)
                            .SelectMany(x => x.SplitHtmlUnorderedListItems())
                            .Select(r => r.RemoveHtmlTags())
                            .ToList();

                        // Attributes with no label in the language or with no value lines are
                        // skipped. When two attributes share a title, the first one found keeps
                        // its values, so the order of groupEntries decides which one is shown.
                        if (title != null && stringValues.Count > 0 && !entries.ContainsKey(title))
                        {
                            entries.Add(title, stringValues);
                        }
                    });
            }

            Entries = entries;
        }
    }
}
