/*
 * Wraps one IODD file for display, exposing its name, its full path and its containing folder.
 */
using System.IO;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

public class TestIoddViewModel : Caliburn.Micro.PropertyChangedBase
{
    private readonly FileInfo _fileInfo;

    public TestIoddViewModel(FileInfo fileInfo)
    {
        _fileInfo = fileInfo;
    }

    public string Group
    {
        get
        {
            // The result keeps the leading backslash, so a folder path ending in \Sensors yields
            // \Sensors. A path with no backslash gives index -1, and Substring then throws.
            var index = _fileInfo.DirectoryName.LastIndexOf("\\");
            return _fileInfo.DirectoryName.Substring(index);
        }
    }

    public string Name
    {
        get
        {
            return _fileInfo.Name;
        }
    }

    public string FullName
    {
        get
        {
            return _fileInfo.FullName;
        }
    }

}
