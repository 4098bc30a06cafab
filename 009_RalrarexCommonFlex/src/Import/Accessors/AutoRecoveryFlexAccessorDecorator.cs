/*
 * Wraps an IFlexAccessor so that a TimeoutException from a command, a write or a read leads to one
 * recovery of device communication through the recovery handler, followed by one retry of the same
 * call. Before each call, a shared flag is checked. While a recovery is running, the call blocks
 * on the shared lock until the recovery ends. Recovery runs under that same lock, so threads that
 * time out during a recovery wait for it rather than starting another one.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Flex.Import.Accessors
{
	public class AutoRecoveryFlexAccessorDecorator : IFlexAccessor, ICanSendFlexCommands
	{
		private readonly IFlexAccessor _flexAccessor;
		private readonly ICanRecoverDeviceCommunication _recoveryHandler;
		private bool _isRecovering;
		private readonly object _recoveryLock = new object();
		private static readonly ILogger Logger = Logger<AutoRecoveryFlexAccessorDecorator>.Create();

		public AutoRecoveryFlexAccessorDecorator(IFlexAccessor flexAccessor,
			ICanRecoverDeviceCommunication recoveryHandler)
		{
			_flexAccessor = flexAccessor;
			_recoveryHandler = recoveryHandler;
		}

		public byte[] SendCommand(IFlexCommand flexCommand)
		{
			// If the inner accessor can't send commands, this returns null and makes no recovery
			// attempt.
			var sendCommandFlexAccessor = _flexAccessor as ICanSendFlexCommands;
			if (sendCommandFlexAccessor is null)
			{
				return null;
			}

			try
			{
				WaitIfRecovering();
				return sendCommandFlexAccessor.SendCommand(flexCommand);
			}
			catch (TimeoutException e)
			{
				var accessMethodName = nameof(SendCommand);
				Logger.Debug(e, $"Error during {accessMethodName} for command \"{flexCommand.Name}\". Recovering and retrying...");
				RecoverOrWaitForRecoveryFinished();
				// There is only one retry: a second TimeoutException, or any other exception,
				// reaches the caller.
				return sendCommandFlexAccessor.SendCommand(flexCommand);
			}
		}
		
		public void WriteVariable(IDataItem item, byte[] data)
		{
			try
			{
				WaitIfRecovering();
				_flexAccessor.WriteVariable(item, data);
			}
			catch (TimeoutException e)
			{
				var accessMethodName = nameof(WriteVariable);
				Logger.Debug(e, $"Error during {accessMethodName} for data item \"{item.Id}\". Recovering and retrying...");
				RecoverOrWaitForRecoveryFinished();
				_flexAccessor.WriteVariable(item, data);
			}
		}

		public byte[] ReadVariable(IDataItem item)
		{
			try
			{
				WaitIfRecovering();
				return _flexAccessor.ReadVariable(item);
			}
			catch (TimeoutException e)
			{
				var accessMethodName = nameof(ReadVariable);
				Logger.Debug(e, $"Error during {accessMethodName} for data item \"{item.Id}\". Recovering and retrying...");
				RecoverOrWaitForRecoveryFinished();
				return _flexAccessor.ReadVariable(item);
			}
		}
		
		private void RecoverOrWaitForRecoveryFinished()
		{
			// The flag is read before taking the lock. If another thread was recovering when this
			// one timed out, this thread only waits for the lock and then retries, without
			// recovering again.
			bool recoveryIsNoLongerRunning = _isRecovering == false;

			lock (_recoveryLock)
			{
				if (recoveryIsNoLongerRunning == false)
				{
					return;
				}

				_isRecovering = true;
				try
				{
					_recoveryHandler.RecoverDeviceCommunication();
				}
				finally
				{
					// This is cleared in finally so a failed recovery doesn't leave callers
					// blocked. The recovery's exception still escapes, and the retry is skipped.
					_isRecovering = false;
				}
			}
		}

		private void WaitIfRecovering()
		{
			if (_isRecovering == false)
			{
				return;
			}
			// The body is empty: taking and releasing the lock only blocks until the recovering
			// thread lets go.
			lock (_recoveryLock)
			{
			}
		}
	}
}
