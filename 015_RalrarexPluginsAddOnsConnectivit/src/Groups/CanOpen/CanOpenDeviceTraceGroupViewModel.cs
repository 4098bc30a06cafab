/*
 * Settings panel for tracing the events of the selected CANopen device. It looks up the device's
 * trace from the trace manager, or creates one on StartTrace, and passes it to listeners through
 * TraceStarted and TraceStopped. CanStartTrace and CanStopTrace follow the trace's Running flag
 * and are re-notified after each start or stop. On activation the trace reference is fetched
 * again; on deactivation it is dropped, and it is disposed only when the view closes.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Tracing;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Can;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public sealed class CanOpenDeviceTraceGroupViewModel : GroupContentViewModelBase, ITraceSettings<ICanOpenEvent>
{
	private readonly ITraceManager _traceManager;

	private ICanOpenDevice? _device;

	private bool _limitMessageCount;

	/// <summary>
	/// Defaults to 25; the setter applies no bounds.
	/// </summary>
	private int _messageCountLimit = 25;

	private bool _scrollToBottom = true;

	private ITrace<ICanOpenEvent>? _trace;

	/// <summary>
	/// Get-only and never assigned in this class, so it stays false.
	/// </summary>
	public bool J1939Coloring { get; }

	public override string DisplayName => "Settings";

	public bool ScrollToBottom
	{
		get
		{
			return _scrollToBottom;
		}
		set
		{
			Set(ref _scrollToBottom, value, "ScrollToBottom");
		}
	}

	public int MessageCountLimit
	{
		get
		{
			return _messageCountLimit;
		}
		set
		{
			Set(ref _messageCountLimit, value, "MessageCountLimit");
		}
	}

	public bool LimitMessageCount
	{
		get
		{
			return _limitMessageCount;
		}
		set
		{
			Set(ref _limitMessageCount, value, "LimitMessageCount");
		}
	}

	/// <summary>
	/// With a trace present, starting is allowed only while it is not running; with no trace, it is
	/// allowed whenever a device is selected.
	/// </summary>
	public bool CanStartTrace
	{
		get
		{
			if (_trace != null)
			{
				return !_trace.Running;
			}
			return _device != null;
		}
	}

	public bool CanStopTrace
	{
		get
		{
			if (_trace != null)
			{
				return _trace.Running;
			}
			return false;
		}
	}

	public event EventHandler<ITrace<ICanOpenEvent>>? TraceStarted;

	public event EventHandler<ITrace<ICanOpenEvent>>? TraceStopped;

	public CanOpenDeviceTraceGroupViewModel(ITraceManager traceManager)
	{
		_traceManager = traceManager;
		SortingIndex = 5;
	}

	public void StartTrace()
	{
		// Needs a selected device, which CanStartTrace requires when no trace exists. The new
		// trace replaces the stored reference, and the notifications afterwards let the buttons
		// re-evaluate.
		_trace = _traceManager.CreateTrace(1000000, _device, _device.ServiceTrace);
		this.TraceStarted?.Invoke(this, _trace);
		NotifyOfPropertyChange("CanStartTrace");
		NotifyOfPropertyChange("CanStopTrace");
	}

	public void StopTrace()
	{
		if (_trace != null)
		{
			// The trace reference is kept after stopping, so CanStartTrace reads its Running flag
			// rather than falling back to the device check.
			_trace.Stop();
			this.TraceStopped?.Invoke(this, _trace);
			NotifyOfPropertyChange("CanStartTrace");
			NotifyOfPropertyChange("CanStopTrace");
		}
	}

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return doc is CanOpenTraceDocViewModel;
	}

	public override void UpdateCurrentItem(IItemModelContainer item)
	{
		base.UpdateCurrentItem(item);
		// A selection that is not a CANopen device clears both fields, so both trace buttons
		// become disabled.
		if (item.ItemModel is ICanOpenDevice canOpenDevice)
		{
			_device = canOpenDevice;
			_trace = _traceManager.GetTrace<ICanOpenEvent>(canOpenDevice);
		}
		else
		{
			_device = null;
			_trace = null;
		}
		Refresh();
	}

	protected override async Task OnActivateAsync(CancellationToken cancellationToken)
	{
		if (_device != null)
		{
			// Fetched again because deactivation sets _trace to null.
			_trace = _traceManager.GetTrace<ICanOpenEvent>(_device);
		}
	}

	protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
	{
		// Plain deactivation only drops the reference; the trace is disposed only when the view is
		// closing.
		if (close)
		{
			_trace?.Dispose();
		}
		_trace = null;
	}
}
