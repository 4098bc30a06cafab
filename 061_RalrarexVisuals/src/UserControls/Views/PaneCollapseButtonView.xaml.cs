/*
 * Turns a view model's collapsed flag into a render transform on this control: a rotation chosen
 * from ExpandDirection, plus a mirror flip while collapsed. On load it takes the DataContext as
 * the view model, subscribes to its PropertyChanged and to SizeChanged, and applies the current
 * state; on unload it detaches both. A change of IsCollapsed plays a short scale animation, and
 * its completion callback rebuilds the final transform. A resize rebuilds the transform at once,
 * because its centers come from the actual size.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class PaneCollapseButtonView : UserControl, IAnimationMixin
{
  #region Private fields

  /// <summary>
  /// Set on load from DataContext; stays null when DataContext is another type, and then no
  /// handlers are attached.
  /// </summary>
  private ViewModels.PaneCollapseButtonViewModel _vm;

  #endregion

  #region Ctor & Load/Unload

  public PaneCollapseButtonView()
  {
    Loaded += PaneCollapseButtonView_Loaded;
    InitializeComponent();
  }

  private void PaneCollapseButtonView_Loaded(object sender, RoutedEventArgs e)
  {
    // The handler removes itself, so setup runs for the first Loaded only; after an unload, a
    // later reload does not attach the handlers again.
    Loaded -= PaneCollapseButtonView_Loaded;
    Unloaded += PaneCollapseButtonView_Unloaded;
    _vm = DataContext as ViewModels.PaneCollapseButtonViewModel;
    if (_vm is not null)
    {
      _vm.PropertyChanged += Vm_PropertyChanged;
      SizeChanged += PaneCollapseButtonView_SizeChanged;
      // Applies the starting state directly, without animation.
      UpdateCollapsedState(_vm.IsCollapsed);
    }
  }

  private void PaneCollapseButtonView_Unloaded(object sender, RoutedEventArgs e)
  {
    Unloaded -= PaneCollapseButtonView_Unloaded;
    if (_vm is not null)
    {
      _vm.PropertyChanged -= Vm_PropertyChanged;
      SizeChanged -= PaneCollapseButtonView_SizeChanged;
    }
  }

  #endregion

  #region Public properties

  public static readonly DependencyProperty ExpandDirectionProperty =
      DependencyProperty.Register("ExpandDirection", typeof(ExpandDirection), typeof(PaneCollapseButtonView), new PropertyMetadata(ExpandDirection.Right));

  public static readonly DependencyProperty ActiveBackgroundProperty =
        DependencyProperty.Register("ActiveBackground", typeof(Brush), typeof(PaneCollapseButtonView), new PropertyMetadata(Brushes.Red));

  public ExpandDirection ExpandDirection
  {
    get { return (ExpandDirection)GetValue(ExpandDirectionProperty); }
    set { SetValue(ExpandDirectionProperty, value); }
  }

  public Brush ActiveBackground
  {
    get { return (Brush)GetValue(ActiveBackgroundProperty); }
    set { SetValue(ActiveBackgroundProperty, value); }
  }
  #endregion

  #region Private methods

  private void PaneCollapseButtonView_SizeChanged(object sender, SizeChangedEventArgs e)
  {
    // The rotation and scale centers are half of ActualWidth and ActualHeight, so they go stale on
    // resize; for example, a 40x20 control turns around (20,10).
    UpdateCollapsedState(_vm.IsCollapsed);
  }

  private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs args)
  {
    // Only IsCollapsed triggers animation; nameof yields "IsCollapsed", and other property changes
    // are ignored.
    if (args.PropertyName == nameof(_vm.IsCollapsed))
    {
      StartCollapseAnimation(_vm.IsCollapsed);
    }
  }

  private void UpdateCollapsedState(bool isCollapsed)
  {
    // Builds a new group on each call and assigns it whole, replacing the previous
    // RenderTransform.
    TransformGroup tfGroup = new TransformGroup();

    // Down rotates 90 degrees and Left 180, both about the center; Right and Up get the identity.
    if (ExpandDirection == ExpandDirection.Down)
    {
      RotateTransform groupRot = new RotateTransform();
      groupRot.CenterX = this.ActualWidth / 2;
      groupRot.CenterY = this.ActualHeight / 2;
      groupRot.Angle = 90;
      tfGroup.Children.Add(groupRot);
    }
    else if (ExpandDirection == ExpandDirection.Left)
    {
      RotateTransform groupRot = new RotateTransform();
      groupRot.CenterX = this.ActualWidth / 2;
      groupRot.CenterY = this.ActualHeight / 2;
      groupRot.Angle = 180;
      tfGroup.Children.Add(groupRot);
    }
    else
    {
      tfGroup.Children.Add(Transform.Identity);
    }

    // When collapsed, mirrors about the center: vertically for Down and Up, horizontally for Left
    // and Right. For example, a collapsed Left gets a 180-degree rotation followed by a horizontal
    // flip.
    if (isCollapsed)
    {
      ScaleTransform scale = new ScaleTransform();
      scale.CenterX = this.ActualWidth / 2;
      scale.CenterY = this.ActualHeight / 2;

      if (ExpandDirection == ExpandDirection.Down || ExpandDirection == ExpandDirection.Up)
      {
        scale.ScaleY = -1;
      }
      else
      {
        scale.ScaleX = -1;
      }

      tfGroup.Children.Add(scale);

      this.RenderTransform = tfGroup;
    }
    else
    {
      this.RenderTransform = tfGroup;
    }
  }

  /// <summary>
  /// Every branch animates the scale from 1 to -1 over 0.1 seconds. The direction only picks the
  /// axis, and the flag only picks which state the completion callback applies.
  /// </summary>
  private void StartCollapseAnimation(bool isCollapsing)
  {
    if (isCollapsing)
    {
      if (ExpandDirection == ExpandDirection.Down || ExpandDirection == ExpandDirection.Up)
      {
        this.AnimateScaleY(
          from: 1,
          to: -1,
          durationSeconds: 0.1,
          onCompleted: () => { UpdateCollapsedState(isCollapsed: true); });
      }
      else
      {
        // Animate to the side
        this.AnimateScaleX(
          from: 1,
          to: -1,
          durationSeconds: 0.1,
          onCompleted: () => { UpdateCollapsedState(isCollapsed: true); });
      }
    }
    else
    {
      if (ExpandDirection == ExpandDirection.Down || ExpandDirection == ExpandDirection.Up)
      {
        this.AnimateScaleY(
          from: 1,
          to: -1,
          durationSeconds: 0.1,
          onCompleted: () => { UpdateCollapsedState(isCollapsed: false); });
      }
      else
      {
        this.AnimateScaleX(
          from: 1,
          to: -1,
          durationSeconds: 0.1,
          onCompleted: () => { UpdateCollapsedState(isCollapsed: false); });
      }
    }
  }
  #endregion
}
