using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// Service that configures PDO settings (like PDO communication cycle time) as well as PDO mappings.
/// To read signals from PDOs, use <see cref="IPdoService"/>.
/// </summary>
public interface IPdoConfigurationService : IDisposable
{
    /// <summary>
    /// Event is fired when settings or mappings are about to be changed.
    /// </summary>
    event EventHandler ConfigurationChanging;

    /// <summary>
    /// Event is fired when settings or mappings have been changed.
    /// </summary>
    event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

    /// <summary>
    /// Returns a list of TX PDOs supported by the configuration.
    /// Though this method is currently not async, it may become so in the future, so please assume that it is.
    /// </summary>
    IEnumerable<TxPdo> GetSupportedTxPdos();

    /// <summary>
    /// Returns the maximum number of mappings for a given PDO.
    /// Though this method is currently not async, it may become so in the future, so please assume that it is.
    /// </summary>
    int GetNumberOfSupportedMappings(TxPdo txPdo);

    /// <summary>
    /// Gets a list of all items that the device can map to its TX PDOs.
    /// The list may differ from device to device and may also depend on the configuration of a device.
    /// This method is therefore not static to allow this specialization.
    /// </summary>
    IEnumerable<IDataItem> GetMappableItems();

    /// <summary>
    /// Gets the cycle time of the given PDO.
    /// </summary>
    /// <param name="txPdo"></param>
    Task<PdoCommunicationSettings> ReadSettings(TxPdo txPdo);

    /// <summary>
    /// Configures settings of a PDO.
    /// </summary>
    /// <param name="txPdo"></param>
    /// <param name="pdoCommunicationSettings"></param>
    Task WriteSettings(TxPdo txPdo, PdoCommunicationSettings pdoCommunicationSettings);

    /// <summary>
    /// Gets the configured mappings of a PDO.
    /// </summary>
    /// <param name="txPdo"></param>
    Task<ICollection<PdoMapping>> ReadMappings(TxPdo txPdo);

    /// <summary>
    /// Configures mappings of a PDO.
    /// </summary>
    /// <param name="txPdo">The PDO to map the items to.</param>
    /// <param name="items">The items to map to the PDO.</param>
    /// <param name="triggerSaveCommunicationObjects">If set to true, the "Save Communication Objects" parameter will be written on changed mappings.</param>
    Task WriteMappings(TxPdo txPdo, ICollection<IDataItem> items, bool triggerSaveCommunicationObjects = false);

    /// <summary>
    /// Indicates whether the mappings of a certain PDO are static or can be modified.
    /// </summary>
    /// <param name="txPdo">the PDO for which to retrieve mapping information</param>
    /// <returns><code>true</code> in case the mappings are static (and cannot be modified), <code>false</code> otherwise</returns>
    bool IsStaticPdoMapping(TxPdo txPdo);
}
