namespace Ralrarex.Common.App;

/// <summary>
/// Component that needs to be started once it is instantiated by Autofac.
/// </summary>
public interface IStartableComponent
{
    /// <summary>
    /// Function to start this component.
    /// </summary>
    Task Start();
}
