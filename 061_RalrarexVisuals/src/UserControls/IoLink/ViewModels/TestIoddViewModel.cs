/*
 * Lists sample IODD XML files for picking one. The selector scans each subfolder of a fixed folder
 * under the application's base directory for XML files without "Lang" in their names. Setting
 * SelectedItem closes the screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class TestIoddViewModel : PropertyChangedBase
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
                // ReSharper disable once PossibleNullReferenceException
                int index = _fileInfo.DirectoryName.LastIndexOf(@"\");
                return _fileInfo.DirectoryName.Substring(index);
            }
        }

        // ReSharper disable once UnusedMember.Global
        public string Name => _fileInfo.Name;

        public string FullName => _fileInfo.FullName;
    }

    public class TestIoddSelectorViewModel : Screen
    {
        private TestIoddViewModel _selectedItem;

        public List<TestIoddViewModel> Iodds { get; set; } = new List<TestIoddViewModel>();

        public TestIoddSelectorViewModel()
        {
            var rootDir = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Iodd",
                "2013-02-11_Test-IODDs"));
            foreach (DirectoryInfo dir in rootDir.GetDirectories())
            {
                // Only the first level of subfolders is searched. XML files lying directly in the
                // root folder are not listed.
                Iodds.AddRange(dir.GetFiles("*.xml")
                                  .Where(file => !file.Name.Contains("Lang"))
                                  .Select(fi => new TestIoddViewModel(fi)));
            }
        }

        public TestIoddViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                // Picking an item asks the screen to close at once; the returned task is not
                // awaited.
                TryCloseAsync();
            }
        }
    }
}
