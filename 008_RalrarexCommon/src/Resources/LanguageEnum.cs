/*
 * Supported languages; a Description attribute on each holds its two-letter code.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Resources
{
    public enum LanguageEnum
    {
        [Description("en")] English = 0,

        [Description("de")] German,
    }
}
