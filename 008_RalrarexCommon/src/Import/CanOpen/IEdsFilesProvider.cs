/*
 * Supplies the EDS files available for import as FileInfo entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Ralrarex.Common.Import.CanOpen;

public interface IEdsFilesProvider
{
    IEnumerable<FileInfo> GetFiles();
}
