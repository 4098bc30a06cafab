/*
 * Wraps one IO-Link event for display in the device table. Code, type, source instance, mode and
 * timestamp are read from the wrapped event as strings on each access, while the name and
 * description come from the caller. Type and ContextMenu always return null.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

using Event = Ralrarex.Common.Devices.IoLink.Event;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
	public class EventViewModel : PropertyChangedBase, IItemViewModel
	{
		private readonly Event _event;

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
		/// Joins the culture-dependent short date and long time with a single space.
		/// </summary>
		public string Timestamp => _event.TimeStamp.ToShortDateString() + " " + _event.TimeStamp.ToLongTimeString();
		public string Name { get; }
		public Type? Type => null;
		public IEnumerable<ContextMenuItemViewModel>? ContextMenu => null;
		public string? DisplayName => Name;
	}
}
