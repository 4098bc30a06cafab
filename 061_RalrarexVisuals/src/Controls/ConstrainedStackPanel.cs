/*
 * Keeps a stack panel's children inside its maximum size along the stacking direction by sharing
 * that size evenly among them. On load the panel watches Orientation, MaxWidth and MaxHeight, and
 * it stores one undo action for each subscription, which unload runs. Each change recomputes the
 * MaxWidth or MaxHeight of every child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;

namespace Ralrarex.Visuals.Controls;

public class ConstrainedStackPanel : StackPanel
{
    private readonly ICollection<Action> _unsubscribeActions = new List<Action>();

    public ConstrainedStackPanel()
    {
        Loaded += ConstrainedStackPanel_Loaded;
        Unloaded += ConstrainedStackPanel_Unloaded;
    }

    private void ConstrainedStackPanel_Loaded(object sender, RoutedEventArgs e)
    {
        Subscribe(OrientationProperty, PropertyChangedCallback);
        Subscribe(MaxWidthProperty, PropertyChangedCallback);
        Subscribe(MaxHeightProperty, PropertyChangedCallback);
    }

    private void ConstrainedStackPanel_Unloaded(object sender, RoutedEventArgs e)
    {
        _unsubscribeActions.Apply(x => x.Invoke());
    }

    private void Subscribe(DependencyProperty dependencyProperty, EventHandler eventHandler)
    {
        var dpd = DependencyPropertyDescriptor.FromProperty(dependencyProperty, typeof(ConstrainedStackPanel));
        if (dpd == null)
        {
            return;
        }

        // The removal closure captures this descriptor, so unload detaches from the same property
        // this call attached to.
        dpd.AddValueChanged(this, PropertyChangedCallback);
        _unsubscribeActions.Add(() =>
        {
            dpd.RemoveValueChanged(this, eventHandler);
        });
    }

    private void PropertyChangedCallback(object sender, EventArgs e)
    {
        // Skips the recomputation until the panel has finished initializing.
        if (IsInitialized)
        {
            SetSizeConstraintForEachChild();
        }
    }

    private void SetSizeConstraintForEachChild()
    {
        var children = Children.OfType<FrameworkElement>().ToArray();
        switch (Orientation)
        {
            case Orientation.Horizontal:
                // Example: MaxWidth 300 and three children, each with margins of 5 left and 5
                // right, give 300 - 30 = 270, so each child gets MaxWidth 90. Margins come off
                // first because a child's MaxWidth does not include its margin.
                var marginWidth = children.Sum(x => x.Margin.Left + x.Margin.Right);
                // With no children this division gives an infinite or undefined value, but Apply
                // then has no child to assign it to.
                var widthPerItem = (MaxWidth - marginWidth) / children.Length;
                children.Apply(x => x.MaxWidth = widthPerItem);
                break;
            case Orientation.Vertical:
                var marginHeight = children.Sum(x => x.Margin.Top + x.Margin.Bottom);
                var heightPerItem = (MaxHeight - marginHeight) / children.Length;
                children.Apply(x => x.MaxHeight = heightPerItem);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
