/*
 * Keeps an in-memory list of parsed descriptions, which every public member reaches through
 * Descriptions while holding one lock. The first access loads each file of the files provider
 * through TryImportEdsFile, and a file that fails to parse is logged and left out. File info,
 * device info and objects of an imported description are frozen before it joins the list. Lookups
 * and removals match on vendor and product number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Keeps the device descriptions of the files provider, read on first use and frozen, by vendor
/// and product number; descriptions imported later join them.
/// </summary>
public class EdsManager : IEdsManager
{
    private static readonly ILogger Logger = Logger<EdsManager>.Create();
    private readonly IEdsFilesProvider _filesProvider;
    private readonly IDeviceDescriptionParser _parser;
    private readonly object _lock = new();
    private List<IDeviceDescription> _descriptions;

    public EdsManager(IEdsFilesProvider filesProvider, IDeviceDescriptionParser parser)
    {
        _filesProvider = filesProvider;
        _parser = parser;
    }

    public IEnumerable<IDeviceDescription> GetEds(uint vendorId, uint deviceId)
    {
        lock (_lock)
        {
            // ToList copies the matches inside the lock, so callers iterate a snapshot. Nothing
            // stops two descriptions with the same vendor and product number, and all matches are
            // returned.
            return Descriptions.Where(d => d.DeviceInfo.VendorNumber == vendorId && d.DeviceInfo.ProductNumber == deviceId).ToList();
        }
    }

    public bool TryImportEdsFile(FileInfo file, out IDeviceDescription eds)
    {
        eds = null;
        try
        {
            eds = _parser.Parse(file.FullName);
        }
        catch (Exception e)
        {
            Logger.Warning(e, $"Could not read the device description {file.FullName}.");
            return false;
        }

        // Freezing happens before the description is added, so it is frozen from the moment other
        // callers can see it.
        eds.DescriptionFileInfo.Freeze();
        eds.DeviceInfo.Freeze();
        foreach (var edsObject in eds.ObjectDictionary.Values)
        {
            edsObject.Freeze();
        }

        lock (_lock)
        {
            // During the first load the lock is taken again from inside Descriptions, and since
            // Monitor locks are re-entrant this nested entry does not deadlock.
            Descriptions.Add(eds);
        }

        return true;
    }

    public void RemoveAllEdsOfVendor(uint vendorId)
    {
        lock (_lock)
        {
            Descriptions.RemoveAll(d => d.DeviceInfo.VendorNumber == vendorId);
        }
    }

    public void RemoveEds(uint vendorId, uint deviceId)
    {
        lock (_lock)
        {
            Descriptions.RemoveAll(d => d.DeviceInfo.VendorNumber == vendorId && d.DeviceInfo.ProductNumber == deviceId);
        }
    }

    private List<IDeviceDescription> Descriptions
    {
        get
        {
            // Loading runs only when the list is first needed, and every caller of Descriptions
            // holds _lock at that point.
            if (_descriptions == null)
            {
                _descriptions = new List<IDeviceDescription>();
                foreach (var file in _filesProvider.GetFiles())
                {
                    // The list is assigned before this loop, so the Descriptions call inside
                    // TryImportEdsFile adds to it instead of starting a second load.
                    TryImportEdsFile(file, out _);
                }
            }

            return _descriptions;
        }
    }
}
