/*
 * Open file, folder or save pickers, each returning bool; read chosen paths from Result or
 * MultipleSelectedResult.
 */
namespace Ralrarex.Visuals.Dialogs;

public interface IFileSystemDialog {
    bool OpenSelectFile(bool allowMultiSelect, string filter);
    bool OpenSelectFolder(bool showNewFolderButton = false);
    bool OpenSelectOrCreateFile(string defaultExt, string filter, string fileName = null);
    string Result { get; }
    string[] MultipleSelectedResult { get; }
}
