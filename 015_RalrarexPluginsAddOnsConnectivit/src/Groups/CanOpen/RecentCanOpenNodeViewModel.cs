/*
 * Wraps one node history entry for a list of recent nodes, formatting its timestamp, node id,
 * device name and baud rate as display strings. Connect runs the delegate given at construction;
 * with a null delegate it returns a null Task rather than a completed one.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen.NodeHistory;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen
{
	public class RecentCanOpenNodeViewModel
	{
		private readonly Func<Task> _connectAction;
		private readonly NodeHistoryItem _historyItem;

		public RecentCanOpenNodeViewModel(NodeHistoryItem historyItem, Func<Task> connectAction)
		{
			_historyItem = historyItem;
			_connectAction = connectAction;
		}

		public string ToolTip => $"Connected {_historyItem.TimeStamp.ToShortDateString()} {_historyItem.TimeStamp.ToLongTimeString()}";

		public string ButtonToolTip => $"Connect node {_historyItem.NodeId}";

		public string NodeId => $"[{_historyItem.NodeId}]";

		public string Device => _historyItem.DeviceName;

		public string BaudRate => _historyItem.BaudRate.GetDescription();

		public Task Connect()
		{
			return _connectAction?.Invoke();
		}
	}
}
