using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
/// <summary>
/// Changes in any row of any tracked parameter are written to the device
/// only after the user has confirmed the writing.
/// </summary>
/// <remarks>
/// Used combined with the parameter-decorator <see cref="Decorators.DeferredParameter{TVariable}"/>.
/// This decorator is used on parameters that the user interacts with (meaning he changes it's value).
/// This is decorated with this handler for staging and confirming its changed values because in the DE-GUI
/// the user decides when he wants to write a modifed device configuration to the device.
/// For this, we use the change handler that implements a lifecycle for handling a changed local parameter variable
/// in detail. There are six basic steps that need to be done. So if the user wants multiple parameter to be written
/// at once, we generate a batch that holds all of these changed parameters which have pending changes prepared.
/// 1. Stage: Write tracked parameter variable to the local device-cache and track their change so that the changed
/// variables are observable in the GUId to highlight them for example with a different background color.
/// 2. Observe suspended change: A changed variable has been staged, but is already suspended/revoked by the user.
/// 3. Observe removal: Provides the removal of this variable from the suspended changes to the observer.
/// 4. Committing: The user has decided or confirmed to write the staged varibale configuration set to the device.
/// This is not the same as the actual writing to the device, it is just the decision or ones confirmation outside the library.
/// 5. Confirming: Now the library actually writes and confirms the pending changes to the device.
/// 6. Revert: This informs the library to take back all local parameter variable changes and load the configuration from the device
/// without writing them to the device. This reverts the changes to the state that was loaded from the device initially.
/// The only difference is that the local cache may be "dirty" as there might be pending local changes that were not written to the device.
/// This decorator allows to revert these local changes in the device side cache as well.
/// </remarks>
public interface IDeferredParameterValueChangeHandler : IParameterValueChangeHandler
{
    /// <summary>
    /// Informs the observer that a suspended/revoked change gets removed.
    /// </summary>
    event EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;

    /// <summary>
    /// Gives the library user access to the pending/changed/staged sensor variables, so that
    /// the changed <see cref="ISensorVariable">device configuration settings</see> can be displayed in the GUI with different background colors.
    /// </summary>
    IEnumerable<ISensorVariable> PendingChanges { get; }

    /// <summary>
    /// <para>Commits and confirms the pending (staged) changes by writing changed <see cref="ISensorVariable"/>s to the device and
    /// informing the observer with <see cref="CollectionChanged"/> event, that variables are removed from the suspended changes.</para>
    /// Reports write progress to given parameter if not null.
    /// </summary>
    Task WritePendingChanges(StringProgress progress);

    /// <summary>
    /// Dismisses the pending (staged) changes without informing the observer with <see cref="CollectionChanged"/> event.
    /// </summary>
    Task RevertPendingChanges();
}
