using System.ComponentModel;

namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// Defines type of threading used in algorithm class instances.
	/// </summary>
	[Description("Threading type.")]
	public enum ThreadType
	{
		/// <summary>
		/// Thread (higher accuracy).
		/// </summary>
		Thread,

		/// <summary>
		/// Timer (lower CPU load).
		/// </summary>
		Timer
	}
}
