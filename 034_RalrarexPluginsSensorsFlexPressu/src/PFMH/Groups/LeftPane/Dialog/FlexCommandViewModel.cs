/*
 * Hosts a dialog of teach screens, one active at a time, and exposes the screens it was given as
 * an observable collection for binding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane.Dialog;

public class
    FlexCommandViewModel : Conductor<TeachBaseViewModel>.Collection.OneActive, IDialogContent, IDisposable
{
    public FlexCommandViewModel(List<IScreen> components)
    {
        // ObservableCollection copies the list's items here, so later changes to the caller's list
        // do not show up in DeviceGroupComponents.
        DeviceGroupComponents = new ObservableCollection<IScreen>(components);
    }

    public ObservableCollection<IScreen> DeviceGroupComponents { get; }

    public void OnDeactivate()
    {
        Dispose();
    }

    public void Dispose()
    { }
}
