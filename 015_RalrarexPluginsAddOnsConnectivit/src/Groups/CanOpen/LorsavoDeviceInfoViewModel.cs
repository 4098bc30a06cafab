/*
 * Shows identification data from the selected CANopen device's variable at index 10240 (0x2800).
 * When that variable is composite, its sub-variables fill six display strings, and any that cannot
 * be read stay "N/A". Each sub-variable's ValueChanged is subscribed so any change re-runs the
 * full refresh. The subscription moves when the selection changes and is removed on dispose.
 */
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using System.Linq;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class LorsavoDeviceInfoViewModel : GroupContentViewModelBase
{
	/// <summary>
	/// True only when the found variable is a composite; UpdateCurrentItem uses it to decide
	/// whether to subscribe.
	/// </summary>
	private bool _hasObject2800;

	private ISensorVariable? _object2800;

	private const string InvalidValueText = "N/A";

	private string _article = "N/A";

	private string _manufacturingDate = "N/A";

	private string _name = "N/A";

	private string _order = "N/A";

	private string _productKey = "N/A";

	private string _serial = "N/A";

	public bool HasObject2800
	{
		get
		{
			return _hasObject2800;
		}
		set
		{
			Set(ref _hasObject2800, value, "HasObject2800");
		}
	}

	public string Serial
	{
		get
		{
			return _serial;
		}
		private set
		{
			Set(ref _serial, value, "Serial");
		}
	}

	public string Article
	{
		get
		{
			return _article;
		}
		private set
		{
			Set(ref _article, value, "Article");
		}
	}

	public string Order
	{
		get
		{
			return _order;
		}
		private set
		{
			Set(ref _order, value, "Order");
		}
	}

	public string ProductKey
	{
		get
		{
			return _productKey;
		}
		private set
		{
			Set(ref _productKey, value, "ProductKey");
		}
	}

	public string Name
	{
		get
		{
			return _name;
		}
		private set
		{
			Set(ref _name, value, "Name");
		}
	}

	public string ManufacturingDate
	{
		get
		{
			return _manufacturingDate;
		}
		private set
		{
			Set(ref _manufacturingDate, value, "ManufacturingDate");
		}
	}

	public override string DisplayName => "Lorsavo Device Info";

	public override int SortingIndex => 2;

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return doc is CanOpenDeviceTopologyDocViewModel;
	}

	public override void Dispose()
	{
		base.Dispose();
		UnsubscribeAllVariablesValueChanged();
	}

	public override void UpdateCurrentItem(IItemModelContainer item)
	{
		base.UpdateCurrentItem(item);
		ICanOpenDevice device = item.ItemModel as ICanOpenDevice;
		// Items that are not CANopen devices keep the previous object and its subscriptions.
		if (device == null)
		{
			return;
		}
		// Must run before _object2800 is reassigned, because it detaches from the object the field
		// holds; reversing the order would leave handlers on the old device's variables.
		UnsubscribeAllVariablesValueChanged();
		// FirstOrDefault gives null when no variable has that index; UpdateDisplayedValues then
		// sets HasObject2800 false and every field to "N/A".
		_object2800 = device.Variables.FirstOrDefault((ISensorVariable v) => v.Item.Index == 10240);
		UpdateDisplayedValues();
		if (HasObject2800)
		{
			SubscribeAllVariablesValueChanged();
		}
	}

	private void UnsubscribeAllVariablesValueChanged()
	{
		// A null or non-composite object means there is nothing to detach.
		CompositeSensorVariable compositeSensorVariable = _object2800 as CompositeSensorVariable;
		if (compositeSensorVariable == null)
		{
			return;
		}
		foreach (ISensorVariable variable in compositeSensorVariable.Value)
		{
			// Null entries are skipped.
			if (variable != null)
			{
				variable.ValueChanged -= Object2800Variable_ValueChanged;
			}
		}
	}

	private void SubscribeAllVariablesValueChanged()
	{
		CompositeSensorVariable compositeSensorVariable = _object2800 as CompositeSensorVariable;
		if (compositeSensorVariable == null)
		{
			return;
		}
		foreach (ISensorVariable variable in compositeSensorVariable.Value)
		{
			if (variable != null)
			{
				variable.ValueChanged += Object2800Variable_ValueChanged;
			}
		}
	}

	private void UpdateDisplayedValues()
	{
		// Resets every field first, so entries that are missing or have the wrong type show "N/A"
		// rather than values from the previously selected device.
		Serial = "N/A";
		Article = "N/A";
		Order = "N/A";
		ProductKey = "N/A";
		Name = "N/A";
		ManufacturingDate = "N/A";
		CompositeSensorVariable compositeSensorVariable = _object2800 as CompositeSensorVariable;
		if (compositeSensorVariable != null)
		{
			HasObject2800 = true;
			foreach (ISensorVariable variable in compositeSensorVariable.Value)
			{
				// Matching is by substring of the Id and each check is independent. A string
				// variable whose Id contains "_01" sets Serial, and an Id containing two of these
				// tokens would update both fields.
				if (variable.Id.Contains("_01"))
				{
					IStringSensorVariable stringSensorVariable = variable as IStringSensorVariable;
					if (stringSensorVariable != null)
					{
						// A null or empty string is shown as "N/A".
						Serial = (stringSensorVariable.Value.IsNullOrEmpty() ? "N/A" : stringSensorVariable.Value);
					}
				}
				if (variable.Id.Contains("_02"))
				{
					IUIntegerSensorVariable uintegerSensorVariable = variable as IUIntegerSensorVariable;
					if (uintegerSensorVariable != null)
					{
						// A null unsigned value shows "N/A"; otherwise the number's text is shown,
						// so 1234 becomes "1234".
						Article = (uintegerSensorVariable.Value.HasValue ? uintegerSensorVariable.Value.ToString() : "N/A");
					}
				}
				if (variable.Id.Contains("_03"))
				{
					IUIntegerSensorVariable uintegerSensorVariable2 = variable as IUIntegerSensorVariable;
					if (uintegerSensorVariable2 != null)
					{
						Order = (uintegerSensorVariable2.Value.HasValue ? uintegerSensorVariable2.Value.ToString() : "N/A");
					}
				}
				if (variable.Id.Contains("_04"))
				{
					IStringSensorVariable stringSensorVariable2 = variable as IStringSensorVariable;
					if (stringSensorVariable2 != null)
					{
						ProductKey = (stringSensorVariable2.Value.IsNullOrEmpty() ? "N/A" : stringSensorVariable2.Value);
					}
				}
				if (variable.Id.Contains("_05"))
				{
					IStringSensorVariable stringSensorVariable3 = variable as IStringSensorVariable;
					if (stringSensorVariable3 != null)
					{
						Name = (stringSensorVariable3.Value.IsNullOrEmpty() ? "N/A" : stringSensorVariable3.Value);
					}
				}
				if (variable.Id.Contains("_06"))
				{
					IStringSensorVariable stringSensorVariable4 = variable as IStringSensorVariable;
					if (stringSensorVariable4 != null)
					{
						ManufacturingDate = (stringSensorVariable4.Value.IsNullOrEmpty() ? "N/A" : stringSensorVariable4.Value);
					}
				}
			}
		}
		else
		{
			HasObject2800 = false;
		}
	}

	private void Object2800Variable_ValueChanged(object sender, ValueChangedEventArgs e)
	{
		// Ignores which sub-variable changed and re-reads all six fields.
		UpdateDisplayedValues();
	}
}
