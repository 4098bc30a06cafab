namespace Ralrarex.Common.Devices;

/// <summary>
/// A device factory that needs its driver to search for devices; without it the search is not
/// offered.
/// </summary>
public interface IRequireSearchDriver : IRequireDriver
{
}
