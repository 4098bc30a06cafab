/*
 * Supplies an enumerable of OpenSourceLicenseInfo records and requires nothing else.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Licensing
{
    public interface ILicenseInfoSource
    {
        IEnumerable<OpenSourceLicenseInfo> LicenseInfos { get; }
    }
}
