using System.IO;
using Microsoft.Win32;

namespace Ralrarex.Visuals.Dialogs;

/// <summary>
/// The system's dialogs to pick files and folders, opened in a start folder; the chosen paths are
/// in Result and MultipleSelectedResult.
/// </summary>
public class FileSystemDialog : IFileSystemDialog
{
    private readonly string _startPath;

    public FileSystemDialog(string startPath = null)
    {
        _startPath = startPath;
    }

    public string Result { get; private set; }

    public string[] MultipleSelectedResult { get; private set; } = [];

    public bool OpenSelectFile(bool allowMultiSelect, string filter)
    {
        var dialog = new OpenFileDialog { Multiselect = allowMultiSelect, Filter = filter, InitialDirectory = StartFolder() };
        return Take(dialog.ShowDialog() == true, dialog.FileName, dialog.FileNames);
    }

    public bool OpenSelectFolder(bool showNewFolderButton = false)
    {
        var dialog = new OpenFolderDialog { InitialDirectory = StartFolder() };
        return Take(dialog.ShowDialog() == true, dialog.FolderName, dialog.FolderNames);
    }

    public bool OpenSelectOrCreateFile(string defaultExt, string filter, string fileName = null)
    {
        var dialog = new SaveFileDialog
        {
            DefaultExt = defaultExt,
            Filter = filter,
            FileName = fileName ?? string.Empty,
            InitialDirectory = StartFolder()
        };
        return Take(dialog.ShowDialog() == true, dialog.FileName, dialog.FileNames);
    }

    /// <summary>
    /// The start path's folder (the path itself when it is a folder), or none when it does not exist.
    /// </summary>
    private string StartFolder()
    {
        if (string.IsNullOrEmpty(_startPath))
        {
            return string.Empty;
        }

        var folder = Directory.Exists(_startPath) ? _startPath : Path.GetDirectoryName(_startPath);
        return Directory.Exists(folder) ? folder : string.Empty;
    }

    private bool Take(bool chosen, string result, string[] results)
    {
        if (chosen)
        {
            Result = result;
            MultipleSelectedResult = results;
        }

        return chosen;
    }
}
