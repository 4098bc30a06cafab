namespace Ralrarex.Plugins.Sensors.OE40.Docs
{
    /// <summary>
    /// A document that shows either on the monitoring or on the parametrization tab.
    /// </summary>
    public interface IHaveMonitoringOrParametrizationDocFlag
    {
        bool IsMonitoringDoc { get; }
    }
}
