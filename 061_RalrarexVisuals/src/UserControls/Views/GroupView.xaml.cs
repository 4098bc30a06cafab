/*
 * Collapses and expands a WPF content control between its header height and its full loaded
 * height, following the view model's IsCollapsed flag. On first load it takes the DataContext as
 * IGroupViewModel, records both heights, subscribes to PropertyChanged and applies the current
 * state without animation. Unloaded drops that subscription.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class GroupView : ContentControl, IAnimationMixin
{
    /// <summary>
    /// Both heights are measured once, on first load, and never remeasured.
    /// </summary>
    private double _collapsedHeight;
    private double _expandedHeight;
    private IGroupViewModel _vm;

    public GroupView()
    {
        Loaded += GroupView_Loaded;
        Unloaded += GroupView_Unloaded;
        InitializeComponent();
    }

    private void GroupView_Unloaded(object sender, RoutedEventArgs e)
    {
        Unloaded -= GroupView_Unloaded;
        if (_vm is not null)
        {
            _vm.PropertyChanged -= Vm_PropertyChanged;
        }
    }

    private void GroupView_Loaded(object sender, RoutedEventArgs e)
    {
        // Detaching first makes this setup run for the first Loaded event only.
        Loaded -= GroupView_Loaded;
        _vm = DataContext as IGroupViewModel;
        if (_vm is not null)
        {
            _expandedHeight = ActualHeight;
            _collapsedHeight = PART_Header.ActualHeight;

            // Removing before adding leaves exactly one subscription.
            _vm.PropertyChanged -= Vm_PropertyChanged;
            _vm.PropertyChanged += Vm_PropertyChanged;

            // The initial state is applied instantly, so a group that starts collapsed does not
            // animate.
            UpdateCollapsedState(_vm.IsCollapsed, false);
        }
    }

    private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        // Only IsCollapsed triggers a resize; IsCollapseAnimated is read now to pick animated or
        // instant.
        if (args.PropertyName == nameof(_vm.IsCollapsed))
        {
            this.UpdateCollapsedState(_vm.IsCollapsed, _vm.IsCollapseAnimated);
        }
    }

    private void UpdateCollapsedState(bool isCollapsing, bool isAnimated)
    {
        if (isAnimated)
        {
            // 100 / 1000.0 gives 0.1, passed as the duration.
            double animationTime = 100 / 1000.0;
            if (isCollapsing)
            {
                // collapsing
                this.AnimateHeight(_expandedHeight, _collapsedHeight, animationTime);
            }
            else
            {
                this.AnimateHeight(_collapsedHeight, _expandedHeight, animationTime);
            }
        }
        else
        {
            if (isCollapsing)
            {
                // collapsing
                Height = _collapsedHeight;
            }
            else
            {
                Height = _expandedHeight;
            }
        }
    }
}
