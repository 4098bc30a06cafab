/*
 * Whether a parameter can be exported, with its display name and value.
 */
namespace Ralrarex.Visuals.SensorPlugin.Utils;

public interface IHaveParameterExportInfo {
    bool CanBeExported { get; }
    string ExportableDisplayName { get; }
    string ExportableDisplayValue { get; }
}
