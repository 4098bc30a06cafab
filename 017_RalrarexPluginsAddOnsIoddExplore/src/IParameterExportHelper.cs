/*
 * Declares saving device information to a path and exporting it to a file.
 */
using System.IO;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public interface IParameterExportHelper
    {
        void Save(string deviceInformation, string filePath);

        FileInfo Export(string deviceInformation, string deviceInfo);
    }
}
