/*
 * Chart toolbar state. The Has… flags say which options are offered, and the …IsActive flags say
 * which modes are on. The setters keep the modes consistent: rectangle zoom disables auto-scale X,
 * auto-scale Y and grow-only Y. Any of those three disables rectangle zoom, and auto-scale Y and
 * grow-only Y switch each other off. The button handlers only raise a notification, and the chart
 * editor opens through an assigned action.
 */
using Ralrarex.Common.ViewModels.ItemBindableBase;
using System;

namespace Ralrarex.Visuals.ChartArea.Components;

public class ChartToolbarViewModel
  : ItemBindableBase,
    IChartToolbarViewModel
{
  private bool _autoScaleXIsActive;
  private bool _autoScaleYIsActive;
  private bool _growOnlyScaleYIsActive;
  private bool _hasAutoScaleOptionAxisX;
  private bool _hasAutoScaleOptionAxisY;
  private bool _hasGrowOnlyScaleOptionAxisY;
  private bool _hasPauseOption;
  private bool _hasRectangleZoomOption;
  private bool _hasResetDataOption;
  private bool _hasSaveOption;
  private bool _isPaused;
  private bool _rectangleZoomIsActive;

  public Action ShowChartEditorAction { get; set; }

  /// <summary>
  /// Computed on read; assigning ShowChartEditorAction raises no notification for this property.
  /// </summary>
  public bool HasChartEditor => ShowChartEditorAction != null;

  public bool HasPauseOption
  {
    get => _hasPauseOption;
    set
    {
      // Assigns and notifies without an equality check.
      _hasPauseOption = value;
      NotifyOfPropertyChange();
    }
  }

  public bool HasRectangleZoomOption
  {
    get => _hasRectangleZoomOption;
    set
    {
      Set(ref _hasRectangleZoomOption, value);
      NotifyOfPropertyChange(nameof(HasViewControlOption));
    }
  }

  public bool HasAutoScaleOptionAxisY
  {
    get => _hasAutoScaleOptionAxisY;
    set
    {
      Set(ref _hasAutoScaleOptionAxisY, value);
      NotifyOfPropertyChange(nameof(HasViewControlOption));
    }
  }

  public bool HasGrowOnlyScaleOptionAxisY
  {
    get => _hasGrowOnlyScaleOptionAxisY;
    set
    {
      Set(ref _hasGrowOnlyScaleOptionAxisY, value);
      NotifyOfPropertyChange(nameof(HasViewControlOption));
    }
  }

  public bool HasAutoScaleOptionAxisX
  {
    get => _hasAutoScaleOptionAxisX;
    set
    {
      Set(ref _hasAutoScaleOptionAxisX, value);
      NotifyOfPropertyChange(nameof(HasViewControlOption));
    }
  }

  public bool HasSaveOption
  {
    get => _hasSaveOption;
    set => Set(ref _hasSaveOption, value);
  }

  public bool HasResetDataOption
  {
    get => _hasResetDataOption;
    set => Set(ref _hasResetDataOption, value);
  }

  public bool IsPaused
  {
    get => _isPaused;
    set => Set(ref _isPaused, value);
  }

  /// <summary>
  /// The toolbar starts visible.
  /// </summary>
  private bool _isVisible = true;

  public bool RectangleZoomIsActive
  {
    get => _rectangleZoomIsActive;
    set
    {
      // On a pausable chart, turning zoom on also pauses it; turning zoom off leaves IsPaused as
      // it is.
      if (HasPauseOption)
      {
        if (value && !IsPaused)
        {
          IsPaused = true;
        }
      }

      Set(ref _rectangleZoomIsActive, value);
      NotifyOfPropertyChange(nameof(AutoScaleXIsEnabled));
      NotifyOfPropertyChange(nameof(AutoScaleYIsEnabled));
      NotifyOfPropertyChange(nameof(GrowOnlyScaleYIsEnabled));
    }
  }

  public bool AutoScaleYIsActive
  {
    get => _autoScaleYIsActive;
    set
    {
      // Example: with grow-only on, setting true first calls the grow-only setter with false. That
      // setter's own check sees AutoScaleYIsActive still false, so it does not recurse.
      if (GrowOnlyScaleYIsActive & value)
      {
        GrowOnlyScaleYIsActive = false;
      }

      Set(ref _autoScaleYIsActive, value);
      NotifyOfPropertyChange(nameof(RectangleZoomIsEnabled));
    }
  }

  public bool AutoScaleXIsActive
  {
    get => _autoScaleXIsActive;
    set
    {
      Set(ref _autoScaleXIsActive, value);
      NotifyOfPropertyChange(nameof(RectangleZoomIsEnabled));
    }
  }

  public bool GrowOnlyScaleYIsActive
  {
    get => _growOnlyScaleYIsActive;
    set
    {
      // Mirrors AutoScaleYIsActive: enabling grow-only first turns auto-scale Y off, without
      // recursion.
      if (AutoScaleYIsActive & value)
      {
        AutoScaleYIsActive = false;
      }

      Set(ref _growOnlyScaleYIsActive, value);
      NotifyOfPropertyChange(nameof(RectangleZoomIsEnabled));
    }
  }

  public bool IsVisible
  {
    get => _isVisible;
    set => Set(ref _isVisible, value);
  }

  /// <summary>
  /// True when any zoom, auto-scale or grow-only scale option is available; each of those options
  /// notifies this property.
  /// </summary>
  public bool HasViewControlOption => HasRectangleZoomOption || HasAutoScaleOptionAxisX ||
                                      HasAutoScaleOptionAxisY || HasGrowOnlyScaleOptionAxisY;

  /// <summary>
  /// Example: with auto-scale X on and the Y modes off, this is false; it becomes true only when
  /// all three are off.
  /// </summary>
  public bool RectangleZoomIsEnabled => !AutoScaleYIsActive && !AutoScaleXIsActive && !GrowOnlyScaleYIsActive;
  public bool AutoScaleXIsEnabled => !RectangleZoomIsActive;
  public bool AutoScaleYIsEnabled => !RectangleZoomIsActive;
  public bool GrowOnlyScaleYIsEnabled => !RectangleZoomIsActive;

  public void OnViewResetPressed()
  {
    // Caliburn's parameterless NotifyOfPropertyChange uses the caller's name, so listeners see a
    // PropertyChanged event named "OnViewResetPressed". The two handlers below work the same way.
    NotifyOfPropertyChange();
  }

  public void OnSavePressed()
  {
    NotifyOfPropertyChange();
  }

  public void OnResetDataPressed()
  {
    NotifyOfPropertyChange();
  }

  public void OnChartEditorPressed()
  {
    ShowChartEditorAction?.Invoke();
  }}
