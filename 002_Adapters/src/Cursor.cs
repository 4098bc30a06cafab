/// <summary>
/// Mutable parse state: context, position, length, depth, index, count and current slot.
/// </summary>
internal class Cursor
{
	public ParseContext Context;

	public int Position;

	public int Length;

	public int Depth;

	public int Index;

	public ParameterSlot Current;

	public int Count;

	public Cursor()
	{
	}
}
