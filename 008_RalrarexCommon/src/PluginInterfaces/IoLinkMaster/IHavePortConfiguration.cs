/*
 * Port configuration held as an untyped Enum that can be read and set.
 */
using System;

namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    public interface IHavePortConfiguration
    {
        Enum SelectedPortConfiguration { get; set; }
    }
}
