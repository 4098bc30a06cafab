/*
 * Lists the test IODD files for the user to pick from and closes itself once one is picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

public class TestIoddSelectorViewModel : Caliburn.Micro.Screen
{
    private TestIoddViewModel _selectedItem;

    public List<TestIoddViewModel> Iodds { get; set; } = new();

    public TestIoddSelectorViewModel()
    {
        var folder = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Iodd", "2013-02-11_Test-IODDs"));
        // Only immediate subfolders are scanned, so files directly in the root folder are ignored,
        // and a missing folder makes GetDirectories throw.
        foreach (var subFolder in folder.GetDirectories())
        {
            // XML files whose names contain Lang are left out.
            Iodds.AddRange(subFolder.GetFiles("*.xml").Where(file => !file.Name.Contains("Lang")).Select(fi => new TestIoddViewModel(fi)));
        }
    }

    public TestIoddViewModel SelectedItem
    {
        get { return _selectedItem; }
        set
        {
            _selectedItem = value;
            // Assigning a selection asks this screen to close, so a single choice ends the dialog
            // while the chosen item stays readable.
            TryCloseAsync();
        }
    }
}
