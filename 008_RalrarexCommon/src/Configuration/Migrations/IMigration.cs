/*
 * One migration step that converts an object of SourceType into the form identified by
 * TargetTypeHash.
 */
namespace Ralrarex.Common.Configuration.Migrations;

public interface IMigration
{
    string SourceTypeHash { get; }

    string TargetTypeHash { get; }

    Type SourceType { get; }

    object MigrateUp(object from);
}
