/*
 * Holds one stored parameter set as a settings dictionary, together with its index and a display
 * name derived from that index.
 */
using System.Collections.Generic;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection;

public class VisualParameterSetup : PropertyChangedBase
{
    public const string UnsavedParametersLabel = "Unsaved parameters";
    public const string ParameterSetupLabel = "Parameter setup";

    public VisualParameterSetup(int index, Dictionary<string, object> settings)
    {
        Index = index;
        // Example: index 0 gives the unsaved-parameters label, and index 3 gives "Parameter setup
        // 3". The name is computed only here, so changing Index later leaves VisualName unchanged.
        VisualName = index == 0 ? UnsavedParametersLabel : $"{ParameterSetupLabel} {index}";
        Settings = settings;
    }

    public Dictionary<string, object> Settings { get; set; }
    public string VisualName { get; set; }

    public int Index { get; set; }
}
