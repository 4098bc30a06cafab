/// <summary>
/// Holds a pair of integer X and Y values as a mutable value type.
/// </summary>
internal struct IntPoint
{
	public int X;
	public int Y;
}
