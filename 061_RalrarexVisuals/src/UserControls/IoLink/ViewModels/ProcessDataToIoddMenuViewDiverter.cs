/*
 * Declares a view binding diversion from IoddProcessDataViewModel to IoddMenuViewModel through its
 * From and To types.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System;

    using Ralrarex.Common.Interfaces;

    public class ProcessDataToIoddMenuViewDiverter : IViewBindingDiverter
    {
        public Type From => typeof(IoddProcessDataViewModel);

        public Type To => typeof(IoddMenuViewModel);
    }
}
