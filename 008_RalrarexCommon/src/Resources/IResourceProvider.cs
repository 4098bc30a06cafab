using System.Collections.Generic;

namespace Ralrarex.Common.Resources
{
    /// <summary>
    /// Implement this interface to provide iodd files, images or other xaml resources for your assembly.
    /// </summary>
    public interface IResourceProvider
    {
        IEnumerable<IResourceDictionary> GetResources();
    }
}
