/*
 * Maps a config type, base directory and key to a full file name, and splits file names back into
 * components.
 */
using System;
using System.IO;

namespace Ralrarex.Common.Configuration
{
    public interface IConfigNamingConvention
    {
        string GetConfigFileFullName(Type configType, DirectoryInfo configSystemBaseDirectory, string key);

        ConfigFileNameComponents ExtractFileNameComponents(string fileName);
    }
}
