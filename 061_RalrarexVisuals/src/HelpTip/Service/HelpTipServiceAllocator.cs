/*
 * Attaches the shared help tip service to UI components. For components that take a help id, it
 * also records that id and whether the service can resolve it.
 */
using System;
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.Service;

public class HelpTipServiceAllocator : IHelpTipServiceAllocator
{
    private readonly IHelpTipService _helpTipService;

    public HelpTipServiceAllocator(IHelpTipService helpTipService)
    {
        _helpTipService = helpTipService ?? throw new ArgumentNullException(nameof(helpTipService));
    }

    public T Assign<T>(T component, string helpId)
        where T : IHaveHelpTip
    {
        component.HelpId = helpId;
        // Validity is computed once here, and the component keeps this flag as stored even if
        // sources are registered later.
        component.HelpIsValid = _helpTipService.IsHelpSourceValid(helpId);
        component.HelpTipService = _helpTipService;
        return component;
    }

    public T AssignService<T>(T component)
        where T : IHaveHelpTipService
    {
        component.HelpTipService = _helpTipService;
        return component;
    }
}
