/*
 * Shows help tips. At construction it has the factory build a builder and registers one JSON
 * source per storage. Afterwards it turns help ids or descriptions into views through that builder
 * and hands them to a popup host.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Visuals.HelpTip.Builder;
using Ralrarex.Visuals.HelpTip.Factory;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.HelpTip.Storage;
using Ralrarex.Common.Interfaces;


namespace Ralrarex.Visuals.HelpTip.Service;

public class HelpTipService : IHelpTipService
{
    private readonly IHelpTipFactory _factory;

    public HelpTipService(IHelpTipFactory factory, IEnumerable<IHelpTipStorage> storages)
    {
        _factory = factory ?? throw new ArgumentNullException(nameof(factory));
        _factory.Create();
        // If the builder or its source collection is null, the storages are skipped and nothing is
        // registered.
        foreach (var storage in storages)
            _factory.Builder?.HelperTooltipSources?.Add(_factory.CreateSource(storage.Id, storage.Path));
    }

    /// <summary>
    /// Read through the factory on every use, so a later Create call on the shared factory replaces
    /// the builder this service uses.
    /// </summary>
    private IHelpTipBuilder Builder => _factory.Builder;

    public void Show(string id, IHavePopup havePopup)
    {
        var vmn = Builder.Create(id);
        havePopup.ShowPopup(vmn);
    }

    public bool IsHelpSourceValid(string id)
    {
        // Null or empty ids return false without consulting the builder.
        return !string.IsNullOrEmpty(id) && Builder.IsValid(id);
    }

    public void Show(HelpTipDescription description, IHavePopup havePopup)
    {
        var view
            = Builder.Create(description, null);
        havePopup.ShowPopup(view);
    }
}
