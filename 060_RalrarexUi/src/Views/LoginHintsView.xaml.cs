/*
 * Builds a MahApps Metro window from its XAML, then applies the rounded-corner extension.
 */
using Ralrarex.Visuals.Ex;
using MahApps.Metro.Controls;

namespace Ralrarex.Ui.Views;

public partial class LoginHintsView : MetroWindow {
    public LoginHintsView() {
        InitializeComponent();
        this.SetRoundedCornersIfWindows11();
    }
}
