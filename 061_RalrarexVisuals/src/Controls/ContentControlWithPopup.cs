/*
 * Opens the popup named PART_Popup from this control's template and undoes the side effects when
 * it closes. ShowPopup can give the popup the transform from the root visual, then turns on
 * mouse-down swallowing, disables ControlToDisableTemporarily, stores the view model and opens the
 * popup. Popup_Closed detaches itself, turns the swallowing off and enables the element again, so
 * each show/close pair leaves no extra handler behind.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.Controls;

public class ContentControlWithPopup : ContentControl, IHavePopup
{
    public static readonly DependencyProperty PopupViewModelProperty =
        DependencyProperty.Register(nameof(PopupViewModel), typeof(object), typeof(ContentControlWithPopup),
            new PropertyMetadata(null));

    public static readonly DependencyProperty RemoveLayoutTransformProperty =
        DependencyProperty.Register(nameof(RemoveLayoutTransform), typeof(bool), typeof(ContentControlWithPopup),
            new PropertyMetadata(false));

    public static readonly DependencyProperty ControlToDisableTemporarilyProperty =
        DependencyProperty.Register(nameof(ControlToDisableTemporarily), typeof(UIElement),
            typeof(ContentControlWithPopup),
            new PropertyMetadata(null));

    public object PopupViewModel
    {
        get => GetValue(PopupViewModelProperty);
        set => SetValue(PopupViewModelProperty, value);
    }

    public bool RemoveLayoutTransform
    {
        get => (bool)GetValue(RemoveLayoutTransformProperty);
        set => SetValue(RemoveLayoutTransformProperty, value);
    }

    public UIElement ControlToDisableTemporarily
    {
        get => (UIElement)GetValue(ControlToDisableTemporarilyProperty);
        set => SetValue(ControlToDisableTemporarilyProperty, value);
    }

    public void ShowPopup(object viewModel = null)
    {
        // Returns without subscribing or disabling anything when the template has no popup part
        // with that name.
        if (Template.FindName("PART_Popup", this) is not Popup popup)
        {
            return;
        }

        if (RemoveLayoutTransform)
        {
            var source = PresentationSource.FromVisual(popup);
            var element = source?.RootVisual;
            if (element != null)
            {
                // Maps from the root visual into the popup and applies the result as the popup's
                // LayoutTransform. Nothing changes when the result is not a plain Transform.
                if (element.TransformToDescendant(popup) is Transform transformation)
                {
                    popup.LayoutTransform = transformation;
                }
            }
        }

        popup.Closed += Popup_Closed;
        popup.EnableMouseDownEventSwallowing();
        SetIsEnabled(ControlToDisableTemporarily, false);
        // A null argument keeps the view model that is already set.
        PopupViewModel = viewModel ?? PopupViewModel;
        popup.IsOpen = true;
    }

    private void Popup_Closed(object sender, EventArgs e)
    {
        if (sender is not Popup popup)
        {
            return;
        }

        // Detaching here balances the subscription made in ShowPopup, so repeated opens do not
        // stack handlers.
        popup.Closed -= Popup_Closed;
        popup.DisableMouseDownEventSwallowing();
        SetIsEnabled(ControlToDisableTemporarily, true);
    }

    private void SetIsEnabled(UIElement uiElement, bool value)
    {
        if (uiElement != null)
        {
            uiElement.IsEnabled = value;
        }
    }
}
