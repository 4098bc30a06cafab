namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// The folders the program's services read from and write to.
    /// </summary>
    public interface IPathConfiguration
    {
        /// <summary>Program data: configuration, extensions.</summary>
        string DataPath { get; }

        string LogPath { get; }

        string TempPath { get; }

        /// <summary>Files the user saves, such as exported traces.</summary>
        string UserDataPath { get; }

        /// <summary>Files shipped beside the program.</summary>
        string AssetsPath { get; }

        /// <summary>CAN database (DBC) files, one dated sub-folder per edition.</summary>
        string DbcPath { get; }

        /// <summary>J1939 suspect parameter number (SPN) files, one dated sub-folder per edition.</summary>
        string SpnPath { get; }
    }
}
