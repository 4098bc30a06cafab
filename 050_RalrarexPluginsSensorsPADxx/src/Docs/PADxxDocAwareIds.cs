namespace Ralrarex.Plugins.Sensors.PADxx.Docs;

/// <summary>
/// The keys of this plugin's own documents (beside the shared DocAwareIds): each is its name.
/// </summary>
public static class PADxxDocAwareIds
{
    public const string SaveAndRestoreParameters = nameof(SaveAndRestoreParameters);
}
