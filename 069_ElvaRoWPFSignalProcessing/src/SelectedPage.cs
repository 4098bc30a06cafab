namespace ElvaRo.WPF.SignalProcessing
{
	/// <summary>
	/// Pre-defined pages in settings.
	/// </summary>
	public enum SelectedPage
	{
		/// <summary>
		/// Sine generators.
		/// </summary>
		Sines,

		/// <summary>
		/// Square generators.
		/// </summary>
		Squares,

		/// <summary>
		/// Triangle generators.
		/// </summary>
		Triangles,

		/// <summary>
		/// Random noise generators.
		/// </summary>
		RandomNoises,

		/// <summary>
		/// Frequency sine sweep generators.
		/// </summary>
		FrequencySineSweeps,

		/// <summary>
		/// Amplitude sine sweep generators.
		/// </summary>
		AmplitudeSineSweeps,

		/// <summary>
		/// All pages.
		/// </summary>
		All
	}
}
