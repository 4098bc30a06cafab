/*
 * Turns device menu items into view-model items for a menu tree. Create chooses the item kind from
 * the menu item's type: commands become buttons, groups and records become menu nodes or have
 * their children lifted out, and values become parameter editors. The constructor splits the given
 * variables once into composite and plain sets. Every later lookup matches an item's Id against
 * one of those sets. Menu nodes call back into Create for their own children, and into
 * TryCreateOptimizedRecordRead to learn whether one composite read can refresh a whole record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Ralrarex.Visuals.UserControls.ViewModels;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class IoddItemFactory : IIoddItemFactory
    {
        private static readonly Common.Logging.ILogger Logger = Common.Logging.Logger<IoddItemFactory>.Create();

        private readonly IChangeTrackerManager _changeTrackerManager;
        private readonly IClipboard _clipboard;
        private readonly ICollection<ISensorVariable<IEnumerable<ISensorVariable>>> _compositeVariables;
        private readonly bool _hasDevice;
        private readonly INotificationService _notificationService;
        private readonly IPinningContext _pinningContext;
        private readonly IValueEditorFactory _valueEditorFactory;
        private readonly ICollection<ISensorVariable> _variables;

        public IoddItemFactory(List<ISensorVariable> variables,
                               IPinningContext pinningContext,
                               IChangeTrackerManager changeTrackerManager,
                               INotificationService notificationService,
                               IClipboard clipboard,
                               bool hasDevice = true)
        {
            _pinningContext = pinningContext;
            _changeTrackerManager = changeTrackerManager;
            _notificationService = notificationService;
            _clipboard = clipboard;
            _hasDevice = hasDevice;
            (_compositeVariables, _variables) = variables.ExtractCompositeAndPlainVariables();
            _valueEditorFactory = new ValueEditorFactory();
        }

        /// <summary>
        /// Each branch returns a sequence because an unpacked group can yield many items. A missing
        /// command, data item or variable yields none.
        /// </summary>
        public IEnumerable<IIoddItem> Create(IMenuItem menuItem, IIoddItem parent)
        {
            switch (menuItem.Type)
            {
                case MenuItemType.Command:
                    return CreateMenuButton(menuItem);
                case MenuItemType.Group:
                    return CreateMenuGroup(menuItem, parent);
                case MenuItemType.Value:
                    return CreateMenuValue(menuItem);
                case MenuItemType.Record:
                    return CreateMenuRecord(menuItem, parent);
                // Any menu item type not handled above throws, so a new type needs its own case
                // here.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns true only for a record with two or more children that are all values, whose data
        /// items all share one non-null parent, and whose parent Id matches a composite variable.
        /// For example, three value children under one parent item with Id P, plus a composite
        /// variable with Id P, give one function that reads P. Any exception is logged as a warning
        /// and gives false.
        /// </summary>
        public bool TryCreateOptimizedRecordRead(IMenuItem menuItem, out Func<Task> optimizedRecordReadFunc)
        {
            optimizedRecordReadFunc = null;

            try
            {
                // A record with zero or one child gains nothing from a combined read.
                if (menuItem.Children.Count <= 1)
                {
                    return false;
                }

                if (menuItem.Children.Any(e => e.Type != MenuItemType.Value))
                {
                    return false;
                }

                var dataItems = menuItem.Children.Select(x => x.GetMetaDataValue<DataItemMetaData, IDataItem>()).ToList();

                // The null-conditional also catches children that have no data item at all.
                if (dataItems.Any(di => di?.ParentItem == null))
                {
                    return false;
                }

                // Children spread over two or more parents cannot be served by a single composite
                // read.
                if (dataItems.DistinctBy(v => v.ParentItem).Count() != 1)
                {
                    return false;
                }

                var compositeVariable =
                    _compositeVariables.FirstOrDefault(v => v.Id == dataItems.First().ParentItem.Id);

                if (compositeVariable != null)
                {
                    // ReadFromDevice runs on the thread pool through Task.Run, so the caller can
                    // await it.
                    optimizedRecordReadFunc = () => Task.Run(() => compositeVariable.ReadFromDevice());
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "Exception in TryCreateOptimizedRecordRead.");
            }

            return false;
        }

        private IEnumerable<IIoddItem> CreateMenuButton(IMenuItem menuItem)
        {
            var commandInfo = menuItem.GetMetaDataValue<CommandMetaData, CommandInfo>();

            if (commandInfo == null)
            {
                return Enumerable.Empty<IIoddItem>();
            }

            // The command's VariableId must match a plain variable. Otherwise no button is created
            // and a warning is logged.
            var sensorVariable = _variables.FirstOrDefault(v => v.Id == commandInfo.VariableId);

            if (sensorVariable == null)
            {
                Logger.Warning($"CreateMenuButton: Couldn't find sensor variable with Id {commandInfo.VariableId}");
                return Enumerable.Empty<IIoddItem>();
            }

            return new IoddButtonViewModel(commandInfo, sensorVariable, _pinningContext, _hasDevice, _notificationService).ToEnumerable();
        }

        private IEnumerable<IIoddItem> CreateMenuGroup(IMenuItem menuItem, IIoddItem parent)
        {
            // Only ParameterValueCondition is used. Any other condition type casts to null and is
            // ignored.
            var condition = menuItem.GetCondition() as ParameterValueCondition;

            // With UnpackSubMenus the group gets no node of its own. Its children are created with
            // the group's parent, and the group's condition is attached to each conditional child.
            // Because this method uses yield, that happens only when the caller enumerates.
            if (menuItem.SpecialBehavior.HasFlag(SpecialBehavior.UnpackSubMenus))
            {
                foreach (var child in menuItem.Children.SelectMany(x => Create(x, parent)))
                {
                    if (condition != null && child is IIoddConditionalItemViewModel conditionalNodeItemViewModel)
                    {
                        AddConditionHandler(conditionalNodeItemViewModel, condition);
                    }
                    yield return child;
                }
            }
            else
            {
                var dataItem = menuItem.GetMetaDataValue<DataItemMetaData, IDataItem>();
                // A group that carries a data item gets the subclass that exposes that item.
                // Otherwise it gets a plain menu node.
                var child = dataItem == null ? new IoddMenuViewModel(menuItem, this, parent, _hasDevice) : new IoddMenuWithDataItemViewModel(menuItem, this, parent, dataItem, _hasDevice);

                if (condition != null)
                {
                    AddConditionHandler(child, condition);
                }
                yield return child;
            }
        }

        /// <summary>
        /// Records are built exactly like groups.
        /// </summary>
        private IEnumerable<IIoddItem> CreateMenuRecord(IMenuItem menuItem, IIoddItem parent)
        {
            return CreateMenuGroup(menuItem, parent);
        }

        private IEnumerable<IIoddItem> CreateMenuValue(IMenuItem menuItem)
        {
            var dataItem = menuItem.GetMetaDataValue<DataItemMetaData, IDataItem>();

            if (dataItem == null)
            {
                return Enumerable.Empty<IIoddItem>();
            }

            // Arrays get an array view model even when no composite variable has a matching Id, in
            // which case arrayVariable is null.
            if (dataItem is ICompositeDataItem compositeDataItem && compositeDataItem.IsType(DataType.Array))
            {
                var arrayVariable = _compositeVariables.FirstOrDefault(v => v.Id == dataItem.Id);
                return new IoddArrayViewModel(compositeDataItem, this, arrayVariable, menuItem, _hasDevice).ToEnumerable();
            }

            var variable = _variables.FirstOrDefault(v => v.Id == dataItem.Id);

            if (variable == null)
            {
                Logger.Warning($"CreateMenuValue: Couldn't find sensor variable with Id {dataItem.Id}");
                return Enumerable.Empty<IIoddItem>();
            }

            // Access from the menu item's metadata wins. Unknown falls back to the data item's own
            // access rights.
            var access = menuItem.GetMetaDataValue<AccessMetaData, Access>();

            if (access == Access.Unknown)
            {
                access = dataItem.AccessRights;
            }

            // The same scaling handler feeds both the editor and the range info, so the shown
            // range and the edited value use one scale.
            var scaling = _valueEditorFactory.CreateScalingHandler(menuItem);
            var displayFormat = menuItem.GetMetaDataValue<DisplayFormatMetaData, string>();
            var valueEditor = _valueEditorFactory.Create(variable, scaling, access, displayFormat);
            var rangeInfo = RangeInfo.Create(dataItem, scaling);
            var pvm = new IoddParameterViewModel(menuItem, variable, _pinningContext, valueEditor, rangeInfo, _clipboard, _hasDevice);

            if (menuItem.GetCondition() is ParameterValueCondition condition)
            {
                AddConditionHandler(pvm, condition);
            }
            
            // The change tracker receives write and undo callbacks bound to this parameter view
            // model.
            var itemContext = new ItemContext(
                    dataItem,
                    () => pvm.WriteToDevice(),
                    () => pvm.Undo());

            if (access == Access.Unknown)
            {
                Logger.Error("");
            }

            // Only writable parameters are tracked. ReadOnly and Unknown access never reach the
            // change tracker.
            if (access == Access.ReadWrite || access == Access.WriteOnly)
            {
                _changeTrackerManager.AddTrackableItem(pvm, itemContext, valueEditor);
            }

            return pvm.ToEnumerable();
        }

        /// <summary>
        /// Builds the Id of the controlling variable from the condition. SubIndex 0 keeps
        /// VariableId as it is. SubIndex 2 on VariableId "X" gives "X_SubIndex2". Only nullable
        /// bool, long and ulong variables get a handler. A missing variable or any other type
        /// leaves ConditionHandler unchanged.
        /// </summary>
        private void AddConditionHandler(IIoddConditionalItemViewModel conditionalNodeItemViewModel, ParameterValueCondition condition)
        {
            var variableId = condition.VariableId;

            if (condition.SubIndex != 0)
            {
                variableId += $"_SubIndex{condition.SubIndex}";
            }

            var variable = _variables.FirstOrDefault(v => v.Id == variableId);

            if (variable != null)
            {
                if (variable is ISensorVariable<bool?> boolVariable)
                {
                    conditionalNodeItemViewModel.ConditionHandler = new ParameterValueConditionHandler(condition, boolVariable);
                }

                if (variable is ISensorVariable<long?> intVariable)
                {
                    conditionalNodeItemViewModel.ConditionHandler = new ParameterValueConditionHandler(condition, intVariable);
                }

                if (variable is ISensorVariable<ulong?> uIntVariable)
                {
                    conditionalNodeItemViewModel.ConditionHandler = new ParameterValueConditionHandler(condition, uIntVariable);
                }
            }
        }
    }
}
