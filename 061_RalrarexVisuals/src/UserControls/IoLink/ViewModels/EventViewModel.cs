/*
 * Wraps one device event as a read-only row, turning its code, type, source instance, mode and
 * timestamp into display strings, while the name and description come from the caller. The change
 * notification accepts and ignores subscribers, since none of the values can change after
 * construction.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public class EventViewModel : IIoddItem
	{
		public EventViewModel(Event @event, string name, string description)
		{
			Name = name;
			Description = description;
			_event = @event;
		}

		public string Description { get; }

		public string Code => _event.Code.ToString();

		public string EventType => _event.Type.ToString();
		
		public string Source => _event.Instance.ToString();

		public string Mode => _event.Mode.ToString();

		/// <summary>
		/// Uses the current culture's short date and long time formats, joined by a single space.
		/// </summary>
		public string Timestamp => _event.TimeStamp.ToShortDateString() + " " + _event.TimeStamp.ToLongTimeString();

		public string Name { get; }

		public Type Type => null;

		public IEnumerable<Visuals.UserControls.ViewModels.ContextMenuItemViewModel> ContextMenu => null;

		public string DisplayName => Name;

		/// <summary>
		/// An event row never changes.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged { add { } remove { } }

		readonly Event _event;
	}
}
