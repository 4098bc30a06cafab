namespace Ralrarex.Common.Import.Sdl.Loader.V1;

/// <summary>
/// Root of a parsed SDL profile (the xsd-generated schema classes beside it). No caller reads its
/// members yet; it is passed from the profile provider to the sensor.
/// </summary>
public partial class sdl_core
{
}
