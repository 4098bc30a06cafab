/*
 * Backs the appearance tab of a tile's configuration, using three child view models for title,
 * size and color, all seeded from the same TileConfigurationData. Each child is paired with a
 * PropertyChangedDistributor, which is given one property name and a callback that copies that
 * child property into this view model's Title, Size or Brush. Size also flows the other way,
 * because its setter pushes the value back into the size child. Items exposes the three children
 * as labelled groups for the view.
 */
using System;
using System.Collections.ObjectModel;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;

public class AppearanceViewModel : PropertyChangedBase, IDisposable, ITabItem
{
    private readonly PropertyChangedDistributor _colorPcd;
    private readonly TileSizeConfigurationViewModel _sizeConfigurationVm;
    private readonly PropertyChangedDistributor _sizePcd;
    private readonly TileTitleConfigurationViewModel _titleConfigurationVm;
    private readonly PropertyChangedDistributor _titlePcd;
    private System.Windows.Media.Brush _brush;
    private TileSize _size;
    private string _title;

    public AppearanceViewModel(TileConfigurationData data, IDashboardActions dashboardActions)
    {
        if (data == null)
        {
            throw new ArgumentNullException(nameof(data));
        }

        // The children must exist before Title, Size and Brush are assigned below, because the
        // Size setter writes into _sizeConfigurationVm.
        _titleConfigurationVm = new TileTitleConfigurationViewModel(data);
        _sizeConfigurationVm = new TileSizeConfigurationViewModel(data, dashboardActions);
        // The color child is kept only as a local, captured by its distributor callback and added
        // to Items.
        var colorConfigurationVm = new TileColorConfigurationViewModel(data);
        Title = data.Title;
        Size = data.SelectedSize;
        Brush = data.SelectedColor;

        _titlePcd = new PropertyChangedDistributor(_titleConfigurationVm);
        _titlePcd.Add(
            nameof(TileTitleConfigurationViewModel.Title),
            () =>
            {
                Title = _titleConfigurationVm.Title;
            });

        _sizePcd = new PropertyChangedDistributor(_sizeConfigurationVm);
        _sizePcd.Add(
            nameof(TileSizeConfigurationViewModel.Size),
            () =>
            {
                Size = _sizeConfigurationVm.Size;
            });

        _colorPcd = new PropertyChangedDistributor(colorConfigurationVm);
        _colorPcd.Add(
            nameof(TileColorConfigurationViewModel.Brush),
            () =>
            {
                Brush = colorConfigurationVm.Brush;
            });

        Items.Add(new GroupViewModel<PropertyChangedBase>(_titleConfigurationVm, "Title"));
        Items.Add(new GroupViewModel<PropertyChangedBase>(_sizeConfigurationVm, "Size"));
        Items.Add(new GroupViewModel<PropertyChangedBase>(colorConfigurationVm, "Color"));
    }

    public ObservableCollection<GroupViewModel<PropertyChangedBase>> Items { get; } =
        new ObservableCollection<GroupViewModel<PropertyChangedBase>>();

    public string Title
    {
        get => _title;
        set => Set(ref _title, value);
    }

    public TileSize Size
    {
        get => _size;
        // Stores the value, then mirrors it into the size child, so assignments from either side
        // leave the two in step.
        set
        {
            Set(ref _size, value);
            _sizeConfigurationVm.Size = _size;
        }
    }

    /// <summary>
    /// The indicator is passed straight to the size child and not kept here.
    /// </summary>
    public IIndicatorViewModel Indicator
    {
        set => _sizeConfigurationVm.SetIndicator(value);
    }

    public System.Windows.Media.Brush Brush
    {
        get => _brush;
        set => Set(ref _brush, value);
    }

    public string DisplayName
    {
        get => "Appearance";
    }

    public void Dispose()
    {
        _titleConfigurationVm.Dispose();
        Items.Clear();

        _titlePcd.Dispose();
        _sizePcd.Dispose();
        _colorPcd.Dispose();
    }

    /// <summary>
    /// Goes through the title child rather than Title, so the child shows the new text and its
    /// distributor callback then updates Title.
    /// </summary>
    public void UpdateTitle(string title)
    {
        _titleConfigurationVm.Title = title;
    }
}
