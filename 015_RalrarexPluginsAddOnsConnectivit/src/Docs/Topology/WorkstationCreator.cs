/*
 * Builds topology view models for workstation devices. Each one receives the shared resource
 * manager and name service, plus a select action that navigates to the manage-connections selector
 * item.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Visuals.UserControls.ViewModels;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    public class WorkstationCreator : TopologyItemCreator<IWorkstationDevice>
    {
        private readonly INameService _nameService;
        private readonly IItemSelectorNavigator _navigator;
        private readonly IResourceManager _resourceManager;

        public WorkstationCreator(IResourceManager resourceManager, INameService nameService, IItemSelectorNavigator navigator)
        {
            // Only the resource manager is checked: a null one throws NullReferenceException, and
            // the other two are stored as given.
            _resourceManager = resourceManager ?? throw new NullReferenceException(nameof(resourceManager));
            _nameService = nameService;
            _navigator = navigator;
        }

        /// <summary>
        /// Any device that is not an IWorkstationDevice is rejected with an ArgumentException
        /// naming the expected type. Navigation is wrapped in a lambda, so it runs only when the
        /// view model invokes the select action.
        /// </summary>
        public override TopologyItemViewModel Create(IDevice device)
        {
            if (device is not IWorkstationDevice workstation)
            {
                throw new ArgumentException(
                    $"Device must be of type {Type}",
                    nameof(device));
            }

            return new WorkstationViewModel(
                _resourceManager,
                _nameService,
                workstation,
                () => _navigator.NavigateTo(selectorItemVm => selectorItemVm is ItemSelector.ManageConnectionsViewModel));
        }
    }
}
