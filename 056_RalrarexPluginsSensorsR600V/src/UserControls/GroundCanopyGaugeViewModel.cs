/*
 * Feeds a gauge with one live distance reading and one live confidence reading, each with a
 * display range. The constructor stores the two signals and the optional min/max distance
 * parameters, then Initialize subscribes to their events and to an auto range calculator, and
 * Dispose removes those same subscriptions. Each signal sample sets a value property, which also
 * refreshes its text form. A change in activity or number format resets the value to NaN, which is
 * shown as "---". The distance range comes from the parameters when a max parameter is given;
 * otherwise it follows the calculator's bounds.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.R600V.Groups.RightPane;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using Ralrarex.Visuals.LanneRens.ChartSignalHandler;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.UserControls;

public class GroundCanopyGaugeViewModel : PropertyChangedBase, IDisposable, IDependOnChartSignals
{
	private readonly INumericSignal _confidenceSignal;
	private readonly INumericSignal _distanceSignal;
	/// <summary>
	/// Both distance parameters are optional and may be null, so every use of them is guarded.
	/// </summary>
	private readonly MaxDistanceParameter _maxDistanceParameter;
	private readonly MinDistanceParameter _minDistanceParameter;
	private double _confidenceValue;
	/// <summary>
	/// Set in Initialize, and fed samples only when there is no max distance parameter.
	/// </summary>
	private AutoRangeCalculator _distanceRangeCalc;
	private double _distanceValue;
	private double _maxConfidenceValue;
	private double _maxDistanceValue;
	private double _minConfidenceValue;
	private double _minDistanceValue;
	private string _name;
	private IChartSignalHandler _handler;

	private Brush _lineColor;

	private bool _visible;

	public GroundCanopyGaugeViewModel(
		string name,
		IDistanceSignal distanceSignal,
		IConfidenceSignal confidenceSignal,
		MaxDistanceParameter maxDistanceParameter = null,
		MinDistanceParameter minDistanceParameter = null
		)
	{
		Name = name;
		this._distanceSignal = distanceSignal;
		this._confidenceSignal = confidenceSignal;
		this._maxDistanceParameter = maxDistanceParameter;
		this._minDistanceParameter = minDistanceParameter;

		// Must run last, because it subscribes to the signals and parameters assigned above.
		Initialize();
	}

	public string Name
	{
		get => this._name;
		set => Set( ref this._name, value );
	}

	/// <summary>
	/// Always uses three decimals, whatever the signal's own number format is. A format change only
	/// clears the value.
	/// </summary>
	public string DistanceValueText => GetValueAsString( DistanceValue, NumberFormat.ThreeDecimal );

	public string ConfidenceValueText => GetValueAsString( ConfidenceValue, NumberFormat.FixedDecimal );

	public double DistanceValue
	{
		get => this._distanceValue;
		set

		{
			// Set returns true only when the value actually changed. The text property has no
			// setter of its own, so its notification is raised here.
			if ( Set( ref this._distanceValue, value ) )
			{
				NotifyOfPropertyChange( nameof(DistanceValueText) );
			}
		}
	}

	public double ConfidenceValue
	{
		get => this._confidenceValue;
		set

		{
			if ( Set( ref this._confidenceValue, value ) )
			{
				NotifyOfPropertyChange( nameof(ConfidenceValueText) );
			}
		}
	}

	public double MinDistanceValue
	{
		get => this._minDistanceValue;
		set => Set( ref this._minDistanceValue, value );
	}

	public double MaxDistanceValue
	{
		get => this._maxDistanceValue;
		set => Set( ref this._maxDistanceValue, value );
	}

	public double MinConfidenceValue
	{
		get => this._minConfidenceValue;
		set => Set( ref this._minConfidenceValue, value );
	}

	public double MaxConfidenceValue
	{
		get => this._maxConfidenceValue;
		set => Set( ref this._maxConfidenceValue, value );
	}

	public Brush LineColor
	{
		get => this._lineColor;
		set => Set( ref this._lineColor, value );
	}

	public bool Visible
	{
		get => this._visible;
		set
		{
			// The local flag is always updated. The chart handler is told only once SetHandler has
			// supplied one, and then both signal ids follow the same visibility.
			Set( ref this._visible, value );
			if ( this._handler != null )
			{
				this._handler.SetObjectVisibility( this._distanceSignal.Id, value );
				this._handler.SetObjectVisibility( this._confidenceSignal.Id, value );
			}
		}
	}

	public void SetHandler( IChartSignalHandler handler )
	{
		this._handler = handler;
		if ( this._handler != null )
		{
			// The line colour and visibility are read from the distance signal's id only.
			LineColor = this._handler.GetSignalColor( this._distanceSignal.Id );
			// Assigns the field instead of the property, so the visibility just read is not
			// written back to the handler. Bindings are then notified by hand.
			this._visible = this._handler.GetObjectVisibility( this._distanceSignal.Id );
			NotifyOfPropertyChange( nameof(Visible) );
		}
	}

	public void Dispose()
	{
		// Removes every handler that Initialize attached. It relies on the constructor having
		// already created the calculator.
		this._distanceRangeCalc.PropertyChanged -= DistanceRangeCalcOnPropertyChanged;
		if ( this._minDistanceParameter != null )
		{
			this._minDistanceParameter.ValueChanged -= MinDistanceParameter_ValueChanged;
		}
		if ( this._maxDistanceParameter != null )
		{
			this._maxDistanceParameter.ValueChanged -= MaxDistanceParameter_ValueChanged;
		}

		this._distanceSignal.IsActiveChanged -= DistanceSignal_IsActiveChanged;
		this._distanceSignal.Signaled -= DistanceSignal_Signaled;
		this._distanceSignal.NumberFormatChanged -= DistanceValueSignal_NumberFormatChanged;

		this._confidenceSignal.IsActiveChanged -= ConfidenceSignal_IsActiveChanged;
		this._confidenceSignal.Signaled -= ConfidenceSignal_Signaled;
		this._confidenceSignal.NumberFormatChanged -= ConfidenceSignal_NumberFormatChanged;
	}

	/// <summary>
	/// The event arguments are ignored. The parameter's current scaled value is read instead.
	/// </summary>
	private void MaxDistanceParameter_ValueChanged( object sender, ValueChangedEventArgs<object> e ) => MaxDistanceValue = this._maxDistanceParameter.ScaledValue;

	private void MinDistanceParameter_ValueChanged( object sender, ValueChangedEventArgs<object> e ) => MinDistanceValue = this._minDistanceParameter.ScaledValue;

	private void Initialize()
	{
		this._distanceRangeCalc = new AutoRangeCalculator( x => 1, null, null );
		// Only the "Bounds" change from the calculator is used; see
		// DistanceRangeCalcOnPropertyChanged.
		this._distanceRangeCalc.PropertyChanged += DistanceRangeCalcOnPropertyChanged;

		// Minimum distance value changed
		if ( this._minDistanceParameter != null )
		{
			this._minDistanceParameter.ValueChanged += MinDistanceParameter_ValueChanged;
			MinDistanceValue = this._minDistanceParameter.ScaledValue;
		}

		// Maximum distance value changed
		if ( this._maxDistanceParameter != null )
		{
			this._maxDistanceParameter.ValueChanged += MaxDistanceParameter_ValueChanged;
			MaxDistanceValue = this._maxDistanceParameter.ScaledValue;
		}

		// Start observing distance signals
		this._distanceSignal.IsActiveChanged += DistanceSignal_IsActiveChanged;
		this._distanceSignal.Signaled += DistanceSignal_Signaled;
		this._distanceSignal.NumberFormatChanged += DistanceValueSignal_NumberFormatChanged;
		// Starts as NaN, so the text shows "---" until the first sample arrives.
		DistanceValue = double.NaN;

		// Start observing confidence signals
		this._confidenceSignal.IsActiveChanged += ConfidenceSignal_IsActiveChanged;
		this._confidenceSignal.Signaled += ConfidenceSignal_Signaled;
		this._confidenceSignal.NumberFormatChanged += ConfidenceSignal_NumberFormatChanged;
		ConfidenceValue = double.NaN;

		// Other defaults
		MinConfidenceValue = 0.0;
		// Confidence always uses a fixed 0–100 range, which no parameter or event in this class
		// changes.
		MaxConfidenceValue = 100.0;
	}

	private void ConfidenceSignal_NumberFormatChanged( object sender, NumberFormatChangedEventArgs e )
	{
		ConfidenceValue = double.NaN;
		// Raised even when the value was already NaN and Set reports no change, so the text is
		// refreshed in every case.
		NotifyOfPropertyChange( nameof(ConfidenceValueText) );
	}

	private void ConfidenceSignal_Signaled( object sender, NumericSignaledEventArgs e ) => ConfidenceValue = e.ScaledValue;

	private void ConfidenceSignal_IsActiveChanged( object sender, EventArgs e ) => ConfidenceValue = double.NaN;

	private void DistanceSignal_IsActiveChanged( object sender, EventArgs e ) => DistanceValue = double.NaN;

	private void DistanceRangeCalcOnPropertyChanged( object sender, PropertyChangedEventArgs e )
	{
		// Other property changes on the calculator are ignored.
		if ( e.PropertyName != "Bounds" )
		{
			return;
		}
		// A bound that is still null becomes 0.
		MinDistanceValue = this._distanceRangeCalc.LowerBound.GetValueOrDefault();
		MaxDistanceValue = this._distanceRangeCalc.UpperBound.GetValueOrDefault();
	}

	private void DistanceValueSignal_NumberFormatChanged( object sender, NumberFormatChangedEventArgs e )
	{
		DistanceValue = double.NaN;
		// Same reset as for confidence: the value goes back to NaN and the text is forced to
		// refresh.
		NotifyOfPropertyChange( nameof(DistanceValueText) );
	}

	private void DistanceSignal_Signaled( object sender, NumericSignaledEventArgs e )
	{
		DistanceValue = e.ScaledValue;
		// Without a max parameter the range follows the data. With one, both parameters are read
		// again on every sample; the min parameter only when it is present.
		if ( this._maxDistanceParameter == null )
		{
			// The calculator's bounds reach MinDistanceValue and MaxDistanceValue only through its
			// "Bounds" notification, not by a direct assignment here.
			this._distanceRangeCalc.UpdateBounds( e.ScaledValue );
		} else
		{
			MaxDistanceValue = this._maxDistanceParameter.ScaledValue;
			if ( this._minDistanceParameter != null )
			{
				MinDistanceValue = this._minDistanceParameter.ScaledValue;
			}
		}
	}

	/// <summary>
	/// NaN always gives "---". Any other value is formatted with the given format, or General when
	/// the format is null. A null result from the formatter becomes an empty string.
	/// </summary>
	private string GetValueAsString( double value, NumberFormat? numberFormat )
	{
		string str;
		if ( double.IsNaN( value ) )
		{
			str = "---";
		} else
		{
			var valueString = CultureUtils.ToNumberString( value, numberFormat ?? NumberFormat.General, 15 );
			if ( valueString == null )
			{
				return "";
			}
			str = valueString;
		}
		return str;
	}
}
