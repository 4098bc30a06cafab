/*
 * Represents one user-visible Flex connection in the device picker. It holds the device
 * descriptions that belong to that connection and builds its option list by mapping each of the
 * connection's types to a shared template. The first option starts selected, and setting
 * SelectedConnectionType raises a property change for the view.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.Devices;
using Caliburn.Micro;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Utils;
using ConnectionDescription = Ralrarex.Common.Flex.DeviceDescription.ConnectionDescription;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
	public class FlexDeviceTypeViewModel : PropertyChangedBase
	{
		private readonly List<FlexConnectionViewModel> _connections = new List<FlexConnectionViewModel>();
		/// <summary>
		/// A per-instance lookup; a connection type that is missing here makes the indexer in the
		/// constructor throw KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<ConnectionType, FlexConnectionViewModel> _templates = new()
		{
			{ ConnectionType.M12, FlexConnectionViewModelTemplates.M12 },
			{ ConnectionType.CableBrownBlue, FlexConnectionViewModelTemplates.CableBrownBlue },
			{ ConnectionType.CableRedBlack, FlexConnectionViewModelTemplates.CableRedBlack },
			{ ConnectionType.CableRedBlue, FlexConnectionViewModelTemplates.CableRedBlue },
			{ ConnectionType.ConHead12, FlexConnectionViewModelTemplates.ConnectionHead12 },
			{ ConnectionType.ConHeadCom1Com2, FlexConnectionViewModelTemplates.ConnectionHeadCom1Com2 },
			{ ConnectionType.DIN43650, FlexConnectionViewModelTemplates.DIN43650 },
			{ ConnectionType.ConHeadPositiveNegative, FlexConnectionViewModelTemplates.ConHeadPositiveNegative }
		};
		private readonly ConnectionDescription _connection;
		private FlexConnectionViewModel _selectedConnectionType;
		public FlexDeviceTypeViewModel(ConnectionDescription connection, IReadOnlyCollection<FlexDescription> deviceDescriptions)
		{
			DeviceDescription = deviceDescriptions;
			_connection = connection;
			_connection.ConnectionTypes.Apply(connectionType => _connections.Add(_templates[connectionType]));
			// First() requires the connection to list at least one type; an empty list throws
			// here.
			_selectedConnectionType = _connections.First();
		}

		public IReadOnlyCollection<FlexDescription> DeviceDescription { get; }
		public string DeviceType => _connection.DisplayName;
		public bool IsSingleConnectionType => _connections.IsSingle();
		public IEnumerable<FlexConnectionViewModel> FlexConnections => _connections;

		public FlexConnectionViewModel SelectedConnectionType
		{
			get => _selectedConnectionType;
			set => Set(ref _selectedConnectionType, value);
		}
	}
}
