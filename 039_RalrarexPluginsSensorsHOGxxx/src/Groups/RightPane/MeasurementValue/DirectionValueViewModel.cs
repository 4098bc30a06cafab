/*
 * Shows the rotation direction of a HOGxxx device as a CW or CCW label with a matching image.
 * These stay in step with the direction parameter through its ValueChanged event. The constructor
 * subscribes and then fills in the initial values, and Dispose removes the subscription.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane.MeasurementValue;

/// <summary>
/// View model class for contain image and text of a direction unit
/// </summary>
public class DirectionValueViewModel : Screen, IDisposable
{
    private readonly IDirectionParameter _directionParameter;
    private string _chartImageSource;
    private string _directionText;
    private string _title;

    /// <summary>
    /// Set from Caliburn.Micro stores the value and raises a property change notification only when
    /// it differs from the current one.
    /// </summary>
    public string DirectionText
        {
        get => _directionText;
        set => Set(ref _directionText, value);
        }

    public string RotationImageSource
        {
        get => _chartImageSource;
        set => Set(ref _chartImageSource, value);
        }

    public string Title
        {
        get => _title;
        set => Set(ref _title, value);
        }

    /// <summary>
    /// Ends with a slash, so Path.Combine appends the file name without adding a separator, giving
    /// /Ralrarex.Plugins.Sensors.HOGxxx;Component/resources/Hog_RotationCW.png.
    /// </summary>
    private const string ResourcePath = "/Ralrarex.Plugins.Sensors.HOGxxx;Component/resources/";

    public DirectionValueViewModel(IDirectionParameter directionParameter, string title)
        {
        _directionParameter = directionParameter;
        _title = title;
        _directionParameter.ValueChanged += DirectionParameter_ValueChanged;
        // Runs after subscribing so the text and image are filled before the first change arrives.
        SetValues();
        }

    private void SetValues()
        {
        // Any value for which DirectionIsCw returns false is shown as CCW.
        if (_directionParameter.DirectionIsCw ())
            {
            DirectionText = "CW";
            RotationImageSource = Path.Combine (ResourcePath, "Hog_RotationCW.png");
            }
        else
            {
            DirectionText = "CCW";
            RotationImageSource = Path.Combine (ResourcePath, "Hog_RotationCCW.png");
            }
        }

    private void DirectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
        SetValues ();
        }

    /// <summary>
    /// Dispose resource
    /// </summary>
    public void Dispose()
        {
        // Detaching the handler keeps the parameter from calling into this view model after
        // disposal.
        if (_directionParameter != null)
            {
            _directionParameter.ValueChanged -= DirectionParameter_ValueChanged;
            }
        }
    }
