/*
 * Turns device menu items into table view models, choosing the kind by menu item type. Commands
 * become buttons, groups and records become menu view models or are flattened into their children,
 * and values become parameter view models. A parameter view model gets a value editor, a range and
 * an optional condition handler, and it is registered with the change tracker when it can be
 * written. Variables are looked up in the table variable provider, with process-data variables
 * tried first inside process-data menu trees. A separate entry point builds a single composite
 * read for records whose values all share one parent data item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Services.BusyIndicator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common;

public class TableItemFactory : ITableItemFactory
{
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<TableItemFactory>.Create();
    private readonly IBusyIndicatorService? _busyIndicatorService;
    private readonly IChangeTrackerManager _changeTrackerManager;
    protected readonly IClipboard _clipboard;

    private readonly IEnumerable<IDeviceTableContextItemProvider> _contextItemProviders;

    private readonly IDeviceTableColumnFactory _deviceTableColumnFactory;
    protected readonly bool _hasDevice;
    protected readonly INotificationService _notificationService;
    protected readonly IPinningContext _pinningContext;

    private readonly ISensor _sensor;

    private readonly IValueEditorFactory _valueEditorFactory;

    private readonly ITableVariableProvider _variableProvider;

    public TableItemFactory(ITableVariableProvider variableProvider,
                            ISensor sensor,
                            IPinningContext pinningContext,
                            IChangeTrackerManager changeTrackerManager,
                            INotificationService notificationService,
                            IClipboard clipboard,
                            IDeviceTableColumnFactory? deviceTableColumnFactory = null,
                            IBusyIndicatorService? busyIndicatorService = null,
        bool hasDevice = true,
        IEnumerable<IDeviceTableContextItemProvider>? contextItemProviders = null)
    {
        _variableProvider = variableProvider;
        _sensor = sensor;
        _pinningContext = pinningContext;

        _changeTrackerManager = changeTrackerManager;
        _notificationService = notificationService;
        _clipboard = clipboard;
        _busyIndicatorService = busyIndicatorService;
        // Missing optional collaborators are replaced with a null column factory and an empty
        // provider list, so later code can use them without null checks.
        _deviceTableColumnFactory = deviceTableColumnFactory ?? new NullDeviceTableColumnFactory();
        _hasDevice = hasDevice;

        _contextItemProviders = contextItemProviders ?? Array.Empty<IDeviceTableContextItemProvider>();

        _valueEditorFactory = new ValueEditorFactory();
    }

    public IEnumerable<IItemViewModel> Create(IMenuItem menuItem, IItemViewModel? parent = null)
    {
        // Any menu item type outside these four throws ArgumentOutOfRangeException.
        return menuItem.Type switch
        {
            MenuItemType.Command => CreateMenuButton(menuItem),
            MenuItemType.Group => CreateMenuGroup(menuItem, parent),
            MenuItemType.Value => CreateMenuValue(menuItem),
            MenuItemType.Record => CreateMenuRecord(menuItem, parent),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    public bool TryCreateOptimizedRecordRead(IMenuItem menuItem, out Func<Task>? optimizedRecordReadFunc)
    {
        optimizedRecordReadFunc = null;
        try
        {
            // A candidate record needs at least two children, and every child must be a value
            // item; otherwise there is nothing to gain over reading each value on its own.
            if (menuItem.Children.Count <= 1 ||
                menuItem.Children.Any(e => e.Type != MenuItemType.Value))
            {
                return false;
            }

            var dataItems = menuItem.Children.Select(x => x.GetMetaDataValue<DataItemMetaData, IDataItem>())
                                    .ToList();

            // The null-conditional also rejects children that have no data item at all, which
            // makes the later ParentItem accesses non-null.
            if (dataItems.Any(di => di?.ParentItem is null))
            {
                return false;
            }

            // All children must share exactly one parent data item. For example, three values
            // whose data items all point to parent P pass this check, and the read below then
            // targets P.
            if (dataItems.DistinctBy(v => v.ParentItem).Count() != 1)
            {
                return false;
            }

            // This lookup warns with the caller name TryCreateOptimizedRecordRead if the parent's
            // variable is missing, and the method then falls through to false.
            var sensorVariable = GetVariable(menuItem, dataItems.First().ParentItem!.Id);

            if (sensorVariable is ISensorVariable<IEnumerable<ISensorVariable>> compositeVariable)
            {
                // The returned function reads the whole composite from the device in one call on
                // the thread pool, instead of one read per child.
                optimizedRecordReadFunc = () => Task.Run(() => compositeVariable.ReadFromDevice());
                return true;
            }
        }
        catch (Exception e)
        {
            // Any failure while checking is logged and reported as false, so callers fall back to
            // the normal read path.
            Logger.Warning(e, "Exception in TryCreateOptimizedRecordRead.");
        }

        return false;
    }

    /// <summary>
    /// Overridable hooks for subclasses that need other parameter, range or button view models.
    /// </summary>
    protected virtual ParameterViewModel CreateParameterViewModel(IMenuItem menuItem,
                                                                  ISensorVariable variable,
                                                                  ValueViewModel valueEditor,
                                                                  RangeInfo rangeInfo)
    {
        return new ParameterViewModel(menuItem,
                                      variable,
                                      _pinningContext,
                                      valueEditor,
                                      rangeInfo,
                                      _clipboard,
                                      _hasDevice,
                                      _contextItemProviders);
    }

    protected virtual RangeInfo GetRangeInfo(ISensorVariable variable,
                                             IMenuItem menuItem,
                                             IDataItem dataItem,
                                             IDisplayFormatHandler? displayFormatHandler)
    {
        return RangeInfo.Create(dataItem, displayFormatHandler, menuItem.GetMetaDataValue<UnitMetaData, IUnit>());
    }

    protected virtual IItemViewModel CreateButtonViewModel(CommandInfo commandInfo, ISensorVariable variable)
    {
        return new ButtonViewModel(commandInfo,
                                   variable,
                                   _pinningContext,
                                   _hasDevice,
                                   _notificationService,
                                   _busyIndicatorService);
    }

    private IEnumerable<IItemViewModel> CreateMenuButton(IMenuItem menuItem)
    {
        var commandInfo = menuItem.GetMetaDataValue<CommandMetaData, CommandInfo>();

        // A command without command metadata, or whose variable cannot be found, produces no item
        // rather than an error.
        if (commandInfo is null)
        {
            return Enumerable.Empty<IItemViewModel>();
        }

        var variable = GetVariable(menuItem, commandInfo.VariableId);

        if (variable is null)
        {
            return Enumerable.Empty<IItemViewModel>();
        }

        return CreateButtonViewModel(commandInfo, variable)
            .ToEnumerable();
    }

    private IEnumerable<IItemViewModel> CreateMenuGroup(IMenuItem menuItem, IItemViewModel? parent)
    {
        // The method is an iterator, so the condition handler is created only when the result is
        // enumerated.
        var hasCondition = TryCreateConditionHandler(menuItem, out var conditionHandler);

        if (menuItem.SpecialBehavior.HasFlag(SpecialBehavior.MergeChildren))
        {
            // Merged children are built with the group's own parent, so they appear directly under
            // it. Each conditional child receives the group's single condition handler instance,
            // and this replaces any handler the child set itself.
            foreach (var vm in menuItem.Children.SelectMany(x => Create(x, parent)))
            {
                if (hasCondition && vm is IConditionalItemViewModel cvm)
                {
                    cvm.ConditionHandler = conditionHandler;
                }

                yield return vm;
            }
        }
        else
        {
            var dataItem = menuItem.GetMetaDataValue<DataItemMetaData, IDataItem>();

            // A group that carries a data item gets the data-item-aware view model. Both kinds
            // receive this factory.
            var menuViewModel = dataItem is null
                ? new MenuViewModel(menuItem, this, parent, _hasDevice, _contextItemProviders)
                : new MenuWithDataItemViewModel(menuItem,
                                                this,
                                                parent,
                                                dataItem,
                                                _hasDevice,
                                                _contextItemProviders);

            // Parameter columns are added only when the group declares a menu tree type.
            if (menuItem.HasMetaData<MenuTreeTypeMetaData>())
            {
                var menuTreeType = menuItem.GetMetaDataValue<MenuTreeTypeMetaData, MenuTreeType>();

                menuViewModel.MenuTreeType = menuTreeType;

                menuViewModel.Columns.AddValidRange(_deviceTableColumnFactory.CreateParameterColumns(menuTreeType));
            }

            if (hasCondition)
            {
                menuViewModel.ConditionHandler = conditionHandler;
            }

            yield return menuViewModel;
        }
    }

    private IEnumerable<IItemViewModel> CreateMenuRecord(IMenuItem menuItem, IItemViewModel? parent)
    {
        // Records are built exactly like groups.
        return CreateMenuGroup(menuItem, parent);
    }

    private IEnumerable<IItemViewModel> CreateMenuValue(IMenuItem menuItem)
    {
        var dataItem = menuItem.GetMetaDataValue<DataItemMetaData, IDataItem>();

        if (dataItem is null)
        {
            return Enumerable.Empty<IItemViewModel>();
        }

        // Array data items become an array view model. The as-cast leaves the variable null when
        // the lookup fails or the variable is not composite, and the array view model is still
        // created.
        if (dataItem is ICompositeDataItem compositeDataItem && compositeDataItem.IsType(DataType.Array))
        {
            var variable = GetVariable(menuItem, dataItem.Id) as ISensorVariable<IEnumerable<ISensorVariable>>;

            return new ArrayViewModel(compositeDataItem, this, variable, menuItem, _hasDevice).ToEnumerable();
        }
        
        var sensorVariable = GetVariable(menuItem, dataItem.Id);

        if (sensorVariable is null)
        {
            return Enumerable.Empty<IItemViewModel>();
        }

        // Access rights from the menu item take precedence; the data item's rights are used only
        // when the menu leaves them Unknown.
        var accessRights = menuItem.GetMetaDataValue<AccessMetaData, Access>();

        if (accessRights == Access.Unknown)
        {
            accessRights = dataItem.AccessRights;
        }

        var scaling = _valueEditorFactory.CreateScalingHandler(menuItem);
        var displayFormats = menuItem.GetDisplayFormats().ToArray();
        
        var parameterVM = _valueEditorFactory.Create(sensorVariable, scaling, accessRights, displayFormats);
        
        // The range is computed after the editor exists because it depends on the editor's display
        // format handler.
        var rangeInfo = GetRangeInfo(sensorVariable, menuItem, dataItem, parameterVM.DisplayFormatHandler);

        var pvm = CreateParameterViewModel(menuItem, sensorVariable, parameterVM, rangeInfo);

        if (TryCreateConditionHandler(menuItem, out var conditionHandler))
        {
            pvm.ConditionHandler = conditionHandler;
        }

        // The closures let the change tracker write, undo and query state on this parameter later,
        // without holding the view model directly.
        var itemContext = new ItemContext(dataItem,
                                          () => pvm.WriteToDevice(),
                                          () => pvm.Undo(),
                                          () => sensorVariable.State);

        // If both sources leave access Unknown, the item is still shown but only a warning is
        // logged.
        if (accessRights == Access.Unknown)
        {
            Logger.Warning("Access type unknown for item with Id " + dataItem.Id);
        }

        // Only writable items are change-tracked; read-only and unknown items are left out.
        if (accessRights is Access.WriteOnly or Access.ReadWrite)
        {
            _changeTrackerManager.AddTrackableItem(pvm, itemContext, parameterVM);
        }

        return pvm.ToEnumerable();
    }

     /// <summary>
     /// CallerMemberName fills in the calling method's name, so the warning below shows which path
     /// failed to find the id.
     /// </summary>
     private ISensorVariable? GetVariable(IMenuItem menuItem, string id, [CallerMemberName] string caller = null!)
     {
         if (menuItem.GetMenuTreeType().HasFlag(MenuTreeType.ProcessData))
         {
             var processDataVariable = _variableProvider.GetProcessDataVariable(id);
             // When no process-data variable has the id, the lookup falls back to the regular
             // variables.
             if(processDataVariable != null)
                 return processDataVariable;
         }
         
         var variable =  _variableProvider.GetVariable(id);

         if(variable != null)
             return variable;

         Logger.Warning(caller + ": Couldn't find variable with ID " + id);

         return null;
     }

    private bool TryCreateConditionHandler(IMenuItem menuItem, out IConditionHandler? conditionHandler)
    {
        conditionHandler = null;

        // Returns false both when the item has no condition and when creating a handler for the
        // sensor fails.
        return menuItem.GetCondition()?.TryCreateConditionHandler(_sensor, out conditionHandler) == true;
    }
}
