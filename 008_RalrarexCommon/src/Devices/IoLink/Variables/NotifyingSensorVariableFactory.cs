/*
 * Decorating factory that picks the value type matching the data item's class and asks the inner
 * factory for the variable. It wraps the result in a NotifyingSensorVariable of that type, so
 * failed writes raise user warnings.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class NotifyingSensorVariableFactory : ISensorVariableFactory
    {
        private readonly INotificationService _notificationService;
        private readonly ISensorVariableFactory _sensorVariableFactory;

        public NotifyingSensorVariableFactory(INotificationService notificationService, ISensorVariableFactory sensorVariableFactory)
        {
            _notificationService = notificationService;
            _sensorVariableFactory = sensorVariableFactory;
        }

        public ISensorVariable Create(DataItemBase item, IDataItemAccessor accessor)
        {
            // Arrays and records both map to a variable whose value is a sequence of element
            // variables. Each other item class maps to its nullable scalar, string or byte array
            // type.
            if (item is ArrayItem)
            {
                return CreateVariable<IEnumerable<ISensorVariable>>(item, accessor);
            }
            if (item is BooleanItem)
            {
                return CreateVariable<bool?>(item, accessor);
            }
            if (item is FloatItem)
            {
                return CreateVariable<float?>(item, accessor);
            }
            if (item is IntegerItem)
            {
                return CreateVariable<long?>(item, accessor);
            }
            if (item is OctetStringItem)
            {
                return CreateVariable<byte[]>(item, accessor);
            }
            if (item is RecordItem)
            {
                return CreateVariable<IEnumerable<ISensorVariable>>(item, accessor);
            }
            if (item is StringItem)
            {
                return CreateVariable<string>(item, accessor);
            }
            if (item is TimeItem)
            {
                return CreateVariable<DateTime?>(item, accessor);
            }
            if (item is TimeSpanItem)
            {
                return CreateVariable<TimeSpan?>(item, accessor);
            }
            if (item is UIntegerItem)
            {
                return CreateVariable<ulong?>(item, accessor);
            }

            // An item of any other class gets no variable, and the caller receives null.
            return null;
        }

        public ISensorVariable Create(IDataItem item, IDataItemAccessor accessor)
        {
            // Items that do not derive from DataItemBase also yield null.
            return item is DataItemBase dataItem ? Create(dataItem, accessor) : null;
        }

        private NotifyingSensorVariable<T> CreateVariable<T>(DataItemBase item, IDataItemAccessor accessor)
        {
            // The as cast yields null when the inner factory returns nothing or a variable of
            // another value type; the wrapper is then built around null.
            return new NotifyingSensorVariable<T>(_sensorVariableFactory.Create(item, accessor) as ISensorVariable<T>, _notificationService);
        }
    }
}
