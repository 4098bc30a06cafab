namespace Ralrarex.Ui;

/// <summary>
/// Names and values the start checks and the backend client read.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The file beside the program that holds the salted hash of appSettings.json.
    /// </summary>
    public const string ConfigHashFileName = "appSettings.hash";

    // The salts and the application secret are not in the sources: they are declared without a
    // value, and none is made here.
    public static readonly string ConfigHashSalt;

    public static readonly string OfflineLoginHashSalt;

    public static readonly string ApplicationSecret;
}
