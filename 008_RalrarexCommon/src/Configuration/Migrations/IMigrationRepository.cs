/*
 * Supplies the available configuration migration steps as an enumerable.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Configuration.Migrations
{
    public interface IMigrationRepository
    {
        IEnumerable<IMigration> GetMigrations();
    }
}
