/*
 * Wraps one parsed IODD description as a bindable row for the import list. It flattens vendor,
 * device and archive data from the IoddInfo into display strings, and resolves logos and variant
 * symbols through an AssetCollection built once per row. Setting CurrentDeviceVariantIndex
 * notifies the three variant-dependent properties so the view re-reads them, and those getters
 * return null for an index outside the variant list. Setting IsSelected notifies the view and then
 * raises SelectionChanged with the new value so an owner can react.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.IoddExplorer.ViewModels;

public class ImporterItemViewModel : PropertyChangedBase
{
    private readonly AssetCollection _assets;
    public EventHandler<bool> SelectionChanged;
    /// <summary>
    /// Starts at 0, so the first variant is shown before anything is chosen; -1 or any index past
    /// the end makes the variant getters return null.
    /// </summary>
    private int _currentDeviceVariantIndex;

    private bool _isSelected;

    public ImporterItemViewModel(IoddInfo ioddInfo, bool canBeImported)
    {
        IoddInfo = ioddInfo ?? throw new ArgumentException(nameof(ioddInfo));
        FileName = Path.GetFileName(ioddInfo.FilePath);
        CanBeImported = canBeImported;
        // The text depends only on the flag passed in, because this class never decides
        // importability itself.
        ToolTipText = CanBeImported ? "Select IODD for import" : "This IODD or a newer version already exists";
        // Built once from the same IoddInfo and reused by every logo and symbol getter below.
        _assets = new AssetCollection(ioddInfo);
    }

    public string ToolTipText { get; }
    public IoddInfo IoddInfo { get; }

    public bool CanBeImported { get; }

    public string FileName { get; set; }

    public bool IsArchived => IoddInfo.Type == IoddFileType.Zip;

    /// <summary>
    /// Returns an empty string rather than null for a plain file, so a binding shows nothing.
    /// </summary>
    public string ArchiveName { get { return IsArchived ? Path.GetFileName(IoddInfo.ZipPath) : ""; } }

    public string IoLinkVersion => IoddInfo.Version.GetDescription();

    public string VendorId => IoddInfo.VendorId.ToString();

    public BitmapImage VendorLogo => _assets.GetAsset(IoddInfo.VendorLogo);

    /// <summary>
    /// Uses the symbol of the first variant; with no variants the argument passed to GetAsset is
    /// null.
    /// </summary>
    public BitmapImage FamilyLogo => _assets.GetAsset(IoddInfo.DeviceVariants.FirstOrDefault()?.DeviceSymbol);

    public string VendorName => IoddInfo.VendorName;

    public string VendorUrl => IoddInfo.VendorUrl;

    public string DeviceId => IoddInfo.DeviceId.ToString();

    public string DeviceFamily => IoddInfo.DeviceFamily;

    public string DeviceName => IoddInfo.DeviceName;

    /// <summary>
    /// Lazy iterator that is re-run against DeviceVariants on each read, in the same order that
    /// CurrentDeviceVariantIndex indexes into.
    /// </summary>
    public IEnumerable<string> DeviceVariantNames
    {
        get
        {
            foreach (var i in IoddInfo.DeviceVariants)
            {
                yield return i.Name;
            }
        }
    }

    public int CurrentDeviceVariantIndex
    {
        get => _currentDeviceVariantIndex;
        // Stores any value; with 2 variants, setting 5 makes the three getters below return null.
        set
        {
            _currentDeviceVariantIndex = value;

            NotifyOfPropertyChange(() => CurrentDeviceVariantId);
            NotifyOfPropertyChange(() => CurrentDeviceVariantDescription);
            NotifyOfPropertyChange(() => CurrentDeviceVariantSymbol);
        }
    }

    public string CurrentDeviceVariantId
    {
        get
        {
            if (_currentDeviceVariantIndex < 0 || IoddInfo.DeviceVariants.Count <= _currentDeviceVariantIndex)
            {
                return null;
            }

            return IoddInfo.DeviceVariants[_currentDeviceVariantIndex].ProductId;
        }
    }

    public string CurrentDeviceVariantDescription
    {
        get
        {
            if (_currentDeviceVariantIndex < 0 || IoddInfo.DeviceVariants.Count <= _currentDeviceVariantIndex)
            {
                return null;
            }

            return IoddInfo.DeviceVariants[_currentDeviceVariantIndex].Description;
        }
    }

    public BitmapImage CurrentDeviceVariantSymbol
    {
        get
        {
            if (_currentDeviceVariantIndex < 0 || IoddInfo.DeviceVariants.Count <= _currentDeviceVariantIndex)
            {
                return null;
            }

            return _assets.GetAsset(IoddInfo.DeviceVariants[_currentDeviceVariantIndex].DeviceSymbol);
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;

            NotifyOfPropertyChange(() => IsSelected);
            // Raised on every set, even when the value is unchanged, and only after the view has
            // been notified.
            SelectionChanged?.Invoke(this, value);
        }
    }
}
