/*
 * Three Flex read instructions, each carrying its display text in a Description attribute.
 */
using System.ComponentModel;
using System.Windows;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.Utils
{
    public enum FlexComReadInstructions
    {
        [Description("DC")]
        DC = 0,

        [Description("A2")]
        A2 = 1,

        [Description("A8")]
        A8 = 2,
    }
}
