/*
 * Base for markup-extension converters that flatten key/value pairs into one status string, with
 * keys uppercased and empty values shown as <NoValue>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace Ralrarex.Visuals.Converters.Testing
{
    public abstract class ItemStatusConverterBase : MarkupExtension
    {
        private const string NoValueString = "<NoValue>";

        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        protected string BuildStatusString(IEnumerable<Tuple<string,string?>> keyValueTuples)
        {
            // Example: pairs (name, Foo) and (unit, null) give NAME:Foo;UNIT:<NoValue>, and an
            // empty sequence gives an empty string.
            return String.Join(";", keyValueTuples.Select(x => x.Item1.ToUpperInvariant() + ":" + FormatValueString(x.Item2)));
        }
        
        private string FormatValueString(string? valueString)
        {
            if (String.IsNullOrEmpty(valueString))
            {
                return NoValueString;
            }

            return valueString;
        }
    }
}
