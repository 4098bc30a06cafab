/*
 * Shows recent CANopen NMT events for the selected CAN channel and sends NMT broadcast commands
 * only after the user confirms them. UpdateCurrentItem gets a per-channel manager from the
 * injected manager and moves the NmtEventOccurred subscription to it. Each event raises a change
 * notification so the view re-reads LastNmtEvent, which formats the five newest events. Every
 * command method goes through SendNmtMessage, which closes the popup, waits synchronously on a
 * confirmation dialog and runs the command only on a true result.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Visuals.Dialogs;
using System;
using System.Linq;
using System.Collections.Generic;
using Caliburn.Micro;
using Nito.AsyncEx;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class CanNmtViewModel : GroupContentViewModelBase
{
	private readonly ICanOpenNmtManager _canOpenNmtManager;

	private readonly IWindowManager _windowManager;

	/// <summary>
	/// Null until a CAN channel item is selected; while it is null LastNmtEvent returns "-" and
	/// Subscribe/Unsubscribe do nothing.
	/// </summary>
	private ICanOpenChannelNmtManager? _canOpenChannelNmtManager;

	private bool _isPopupOpen;

	public CanNmtViewModel(IWindowManager windowManager, ICanOpenNmtManager canOpenNmtManager)
	{
		_windowManager = windowManager;
		_canOpenNmtManager = canOpenNmtManager;
	}

	public override int SortingIndex => 0;

	public override string DisplayName => "Network Management";

	public string LastNmtEvent
	{
		get
		{
			if (_canOpenChannelNmtManager == null)
			{
				return "-";
			}
			// Takes a list snapshot so the emptiness check and the ordering below work on the same
			// set of events.
			List<NmtEvent> lastNmtEvents = _canOpenChannelNmtManager.LastNmtEvents.ToList();
			if (lastNmtEvents.None())
			{
				return "-";
			}
			// Sorts newest first, keeps at most five and joins the formatted lines with newlines.
			// Aggregate without a seed throws on an empty sequence, which the None check above
			// rules out. Events stamped 10:00:01, 10:00:03 and 10:00:02 come out as three lines in
			// the order 03, 02, 01.
			return (from nmtEvent in (from e in lastNmtEvents
					orderby e.TimeStamp descending
					select e).Take(5)
				select FormatLastNmtEvent(nmtEvent)).Aggregate((string a, string b) => a + "\n" + b);
		}
	}

	public bool IsPopupOpen
	{
		get
		{
			return _isPopupOpen;
		}
		set
		{
			Set(ref _isPopupOpen, value, "IsPopupOpen");
		}
	}

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return doc is CanOpenDocViewModel;
	}

	public override void Dispose()
	{
		Unsubscribe();
		base.Dispose();
	}

	public override void UpdateCurrentItem(IItemModelContainer item)
	{
		base.UpdateCurrentItem(item);
		// Items that are not CAN channels keep the previous manager and its subscription.
		if (!(item.ItemModel is ICanChannel canChannel))
		{
			return;
		}
		// Unsubscribe must run before the field is replaced, because it detaches from whatever the
		// field holds; otherwise the old channel's events would keep raising notifications.
		Unsubscribe();
		_canOpenChannelNmtManager = _canOpenNmtManager.GetNmtManagerForChannel(canChannel);
		Subscribe();
		NotifyOfPropertyChange("LastNmtEvent");
		Refresh();
	}

	public void StartAllNodes()
	{
		SendNmtMessage("Start all nodes", delegate
		{
			_canOpenChannelNmtManager.StartAllNodes();
		});
	}

	public void StopAllNodes()
	{
		SendNmtMessage("Stop all nodes", delegate
		{
			_canOpenChannelNmtManager.StopAllNodes();
		});
	}

	public void EnterPreOperationalAllNodes()
	{
		SendNmtMessage("Enter pre-operational all nodes", delegate
		{
			_canOpenChannelNmtManager.EnterPreOperationalAllNodes();
		});
	}

	public void ResetAllNodes()
	{
		SendNmtMessage("Reset all nodes", delegate
		{
			_canOpenChannelNmtManager.ResetAllNodes();
		});
	}

	public void ResetCommunicationAllNodes()
	{
		SendNmtMessage("Reset communication all nodes", delegate
		{
			_canOpenChannelNmtManager.ResetCommunicationAllNodes();
		});
	}

	private void SendNmtMessage(string message, Action action)
	{
		IsPopupOpen = false;
		DialogViewModel dvm = new DialogViewModel("Attention", "This will send an NMT broadcast\n\t<" + message + ">\nDo you want to continue?");
		// AsyncContext.Run blocks until the dialog task completes; GetValueOrDefault turns a null
		// result into false, so a dismissed dialog sends nothing.
		if (AsyncContext.Run(() => WindowManagerExtensions.ShowSelfClosingDialogAsync(_windowManager, this, dvm)).GetValueOrDefault())
		{
			action();
		}
	}

	private void Subscribe()
	{
		if (_canOpenChannelNmtManager != null)
		{
			_canOpenChannelNmtManager.NmtEventOccurred += CanOpenChannelChannelNmtManagerNmtEventOccurred;
		}
	}

	private void Unsubscribe()
	{
		if (_canOpenChannelNmtManager != null)
		{
			_canOpenChannelNmtManager.NmtEventOccurred -= CanOpenChannelChannelNmtManagerNmtEventOccurred;
		}
	}

	/// <summary>
	/// The event arguments are ignored; the notification only makes the view call the LastNmtEvent
	/// getter again.
	/// </summary>
	private void CanOpenChannelChannelNmtManagerNmtEventOccurred(object sender, NmtEventOccurredEventArgs e)
	{
		NotifyOfPropertyChange("LastNmtEvent");
	}

	private static string FormatLastNmtEvent(NmtEvent nmtEvent)
	{
		// Node id 0 is treated as a broadcast. StopNode with NodeId 3 gives "Stop node 3", and
		// with NodeId 0 gives "Stop all nodes".
		bool allNodes = nmtEvent.NodeId == 0;
		// Any state other than these five throws, and the exception leaves the LastNmtEvent
		// getter.
		string description = nmtEvent.NmtState switch
		{
			CanOpenNmt.StartNode => allNodes ? "Start all nodes" : $"Start node {nmtEvent.NodeId}", 
			CanOpenNmt.StopNode => allNodes ? "Stop all nodes" : $"Stop node {nmtEvent.NodeId}", 
			CanOpenNmt.EnterPreOperational => allNodes ? "Enter pre-operational all nodes" : $"Enter pre-operational node {nmtEvent.NodeId}", 
			CanOpenNmt.ResetNode => allNodes ? "Reset all nodes" : $"Reset node {nmtEvent.NodeId}", 
			CanOpenNmt.ResetCommunication => allNodes ? "Reset communication all nodes" : $"Reset communication node {nmtEvent.NodeId}", 
			_ => throw new ArgumentOutOfRangeException(), 
		};
		// Line layout is the event's long time string, a tab, two spaces, then the description.
		return nmtEvent.TimeStamp.ToLongTimeString() + "\t  " + description;
	}
}
