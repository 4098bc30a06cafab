/*
 * Forwards reads, writes and commands to the wrapped accessor. After a command flagged as
 * modifying other variables returns, every registered observer is notified. Adding, removing and
 * notifying all take the same lock, so another thread can't change the observer list
 * mid-iteration.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Flex.Import.Accessors
{
	public class FlexAccessorCommandObserverDecorator : IFlexAccessor, ICanSendFlexCommands
	{
		private readonly IFlexAccessor _flexAccessor;
		private readonly object _accessorLock = new object();

		private readonly List<INotifyingVariableChangeObserver> _variableChangeObservers = new List<INotifyingVariableChangeObserver>();

		public FlexAccessorCommandObserverDecorator(IFlexAccessor flexAccessor)
		{
			_flexAccessor = flexAccessor;
		}

		public byte[] SendCommand(IFlexCommand flexCommand)
		{
			// If the wrapped accessor can't send commands, this returns null and calls no
			// observer.
			var sendCommandFlexAccessor = _flexAccessor as ICanSendFlexCommands;
			if (sendCommandFlexAccessor is null)
			{
				return null;
			}
			
			var result = sendCommandFlexAccessor.SendCommand(flexCommand);
			if (flexCommand.ModifiesOtherVariables == false)
			{
				return result;
			}

			lock (_accessorLock)
			{
				// Observers get OnWrite(0, 0, null), which signals a change without naming a
				// variable. This line isn't reached if SendCommand threw.
				_variableChangeObservers.ForEach(observer => observer.OnWrite(0, 0, null));
			}

			return result;
		}

		public void WriteVariable(IDataItem item, byte[] data)
		{
			_flexAccessor.WriteVariable(item, data);
		}

		public byte[] ReadVariable(IDataItem item)
		{
			return _flexAccessor.ReadVariable(item);
		}
		
		public void AddObserver(INotifyingVariableChangeObserver observerWithEvents)
		{
			lock (_accessorLock)
			{
				_variableChangeObservers.Add(observerWithEvents);
			}
		}

		public void RemoveObserver(INotifyingVariableChangeObserver observerWithEvents)
		{
			lock (_accessorLock)
			{
				// Only one occurrence is removed. An observer added twice is notified twice and
				// needs two removals.
				_variableChangeObservers.Remove(observerWithEvents);
			}
		}
	}
}
