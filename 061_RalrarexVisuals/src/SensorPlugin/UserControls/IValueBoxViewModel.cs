/*
 * Value box with a unit: text get and set with optional change highlight, display refresh, async
 * confirm, and input handling events.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public interface IValueBoxViewModel {

    event EventHandler InputHandlingStarted;
    event EventHandler InputHandled;

    bool IsEnabled { get; set; }
    Unit Unit { get; set; }

    Task InputConfirmed();
    void UpdateDisplayedValue();
    string GetText();
    void SetText(string text, bool highlightBorderOnChange = false);
}
