/*
 * Revision info of an IODD: document version, release date and physical file name.
 */
using System;

namespace Ralrarex.Common.Import.IoLink;

public interface IHaveIoddRevisionInfo
{
    string DocumentVersion { get; }
    DateTime ReleaseDate { get; }
    string PhysicalFileName { get; }
}
