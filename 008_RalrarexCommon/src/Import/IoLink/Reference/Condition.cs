namespace Ralrarex.Common.Import.IoLink.Reference
{
	/// <summary>
	/// An item applies only while the variable (or its subindex) holds the given value.
	/// </summary>
	public class Condition
	{
		public string Variable { get; set; }
		public byte SubIndex { get; set; }
		public byte Value { get; set; }
	}
}
