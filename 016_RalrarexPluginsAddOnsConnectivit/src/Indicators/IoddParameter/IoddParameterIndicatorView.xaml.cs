/*
 * Turns focus on the indicator's input controls into an edit session on the view model's value
 * editor. Gaining focus marks the editor as editing, and losing focus runs the commit or cancel
 * command. Enter and Escape end the session by clearing focus, and Escape picks cancel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Ralrarex.Visuals.Controls;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

/// <summary>
/// IoddParameterIndicatorView.xaml etkileşim mantığı
/// </summary>
public partial class IoddParameterIndicatorView
{
	/// <summary>
	/// Set by Escape; FinalizeEdit resets it after cancelling so the next focus loss commits.
	/// </summary>
	private bool _cancelEditOnFocusLost;

	/// <summary>
	/// Constructor
	/// </summary>
	public IoddParameterIndicatorView()
	{
		InitializeComponent();
	}

	private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
	{
		if (sender is not (Ralrarex.Visuals.Controls.TextInput or System.Windows.Controls.ComboBox))
		{
			return;
		}

		// Kullanıcı kaydetme durumu
		if (e.Key != Key.Enter && e.Key != Key.Escape)
		{
			return;
		}

		// Kullanıcı iptal durumu
		if (e.Key == Key.Escape)
		{
			_cancelEditOnFocusLost = true;
		}

		// Clearing focus raises the lost-focus handlers, which finalize the edit.
		Keyboard.ClearFocus();
	}

	private void UIElement_OnGotFocus(object sender, RoutedEventArgs e)
	{
		SetIsEditing(true);
	}

	private void UIElement_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
	{
		SetIsEditing(true);
	}

	private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
	{
		FinalizeEdit();
	}

	private void UIElement_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
	{
		FinalizeEdit();
	}

	private void ComboBox_OnPreviewKeyUp_UpdateTextBindingSource(object sender, KeyEventArgs e)
	{
		if (e.Key != Key.Enter)
		{
			return;
		}

		if (sender is not System.Windows.Controls.ComboBox comboBox)
		{
			return;
		}

		var dp = System.Windows.Controls.ComboBox.TextProperty;
		// PreviewKeyUp runs before KeyUp clears focus, so the typed text reaches the source before
		// the commit.
		BindingExpressionBase? binding = BindingOperations.GetBindingExpression(comboBox, dp);
		binding?.UpdateSource();
	}

	private void SetIsEditing(bool value)
	{
		if (DataContext is not IoddParameterIndicatorViewModel vm ||
			vm.ValueEditor is not ValueEditorViewModel editor)
		{
			return;
		}

		editor.IsEditing = value;
	}

	private void FinalizeEdit()
	{
		// Both lost-focus handlers call this; clearing IsEditing first makes the second call
		// return, so each edit ends once.
		if (DataContext is not IoddParameterIndicatorViewModel vm ||
			vm.ValueEditor is not ValueEditorViewModel editor ||
			!editor.IsEditing)
		{
			return;
		}

		SetIsEditing(false);

		if (_cancelEditOnFocusLost)
		{
			vm.CancelEditCommand.Execute(null);
			_cancelEditOnFocusLost = false;
		}
		else
		{
			vm.CommitEditCommand.Execute(null);
		}
	}
}
