/*
 * Defines the connection options offered for a Flex device type. Each option pairs a
 * ConnectionType value with a title, wiring instructions and a resource image path, and the static
 * templates hold one shared instance per option. FlexDeviceTypeViewModel picks these instances by
 * connection type, and their Value is what is saved and compared when a stored selection is
 * restored.
 */
using Ralrarex.Common.Flex.DeviceDescription;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
	/// <summary>
	/// Immutable: every member is set once in the constructor and has no setter.
	/// </summary>
	public class FlexConnectionViewModel
	{
		public FlexConnectionViewModel(ConnectionType value, string title, string description, string image)
		{
			Value = value;
			Title = title;
			Description = description;
			Image = image;
		}

		public string Title { get; }
		public string Description { get; }
		public string Image { get; }
		public ConnectionType Value { get; }
	}

	/// <summary>
	/// These instances are shared, so every device type that offers the same connection type lists
	/// the same object. Several options share the title "Cable outlet" or "Connection head" and
	/// differ only in their description and image.
	/// </summary>
	public static class FlexConnectionViewModelTemplates
	{
		/// <summary>
		/// The image string is a WPF resource path into this add-on's assembly and must match a
		/// resource file included in it.
		/// </summary>
		public static readonly FlexConnectionViewModel CableBrownBlue = new
			(
				ConnectionType.CableBrownBlue,
				"Cable outlet",
				"Connect the brown & blue wires of the sensor to the clamps VS & GND of the adapter",
				"/Ralrarex.Plugins.AddOns.Connectivity;Component/resources/CabOutBnBu.png"
			);

		public static readonly FlexConnectionViewModel CableRedBlack = new
			(
				ConnectionType.CableRedBlack,
				"Cable outlet",
				"Connect the red & black wires of the sensor to the clamps VS & GND of the adapter. ",
				"/Ralrarex.Plugins.AddOns.Connectivity;Component/resources/CabOutRdBk.png"
			);

		public static readonly FlexConnectionViewModel CableRedBlue = new
			(
				ConnectionType.CableRedBlue,
				"Cable outlet",
				"Connect the red & blue wires of the sensor to the clamps VS & GND of the adapter",
				"/Ralrarex.Plugins.AddOns.Connectivity;Component/resources/CabOutRdBu.png"
			);

		/// <summary>
		/// Uses ConnectionType.ConHead12, the same value as ConHeadPositiveNegative below, so
		/// both compare equal by Value when a stored selection is restored.
		/// </summary>
		public static readonly FlexConnectionViewModel ConnectionHead12 = new
			(
				ConnectionType.ConHead12,
				"Connection head",
				"Connect the alligator cable to the M12 port of the adapter and the red (1) clamp to the port 1 and black (3) clamp to port 2.",
				"/Ralrarex.Plugins.AddOns.Connectivity;Component/resources/ConHead_12.png"
			);

		/// <summary>
		/// Its Value is ConnectionType.ConHead12, not ConHeadPositiveNegative, so it is saved
		/// and restored as the plain connection head type.
		/// </summary>
		public static readonly FlexConnectionViewModel ConHeadPositiveNegative = new
			(
				ConnectionType.ConHead12,
				"Connection head",
				"Connect the alligator cable to the M12 port of the adapter and the red(1) clamp to the port „+“ and black(3) clamp to port „-“",
				"/Ralrarex.Plugins.AddOns.Connectivity;Component/resources/ConHead_+-.png"
			);

		public static readonly FlexConnectionViewModel ConnectionHeadCom1Com2 = new
			(
				ConnectionType.ConHeadCom1Com2,
				"Connection head",
				"Connect the alligator cable to the M12 port of the adapter and the red (1) clamp to Com1 and black (3) clamp to Com2.",
				"/Ralrarex.Plugins.AddOns.Connectivity;Component/resources/ConHead_Com1Com2.png"
			);

		/// <summary>
		/// The title names the connector standard, while the description still tells the user to
		/// wire brown and blue to VS and GND, as the brown-blue cable option does.
		/// </summary>
		public static readonly FlexConnectionViewModel DIN43650 = new
			(
				ConnectionType.DIN43650,
				"DIN 43650 A, 4-pin",
				"Connect a DIN 43650 A cable to the sensor and its brown & blue wires to the clamps VS & GND of the adapter.",
				"/Ralrarex.Plugins.AddOns.Connectivity;Component/resources/DIN43650.png"
			);

		public static readonly FlexConnectionViewModel M12 = new
			(
				ConnectionType.M12,
				"M12-A, 4-pin",
				"Connect a M12-A 4-pin cable to the sensor and to the adapter.",
				"/Ralrarex.Plugins.AddOns.Connectivity;Component/resources/M12.png"
			);
	}
}
