/*
 * Runs a diagnostic routine on an assigned SDL sensor. A sensor is assigned first; ExecuteRoutine
 * then starts the routine and polls for its results until they arrive or the timeout passes.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

namespace Ralrarex.Common.Sdl.SensorPlugin.DeviceLayer.DeviceModel.Services
{
	public class DeviceRoutineService : IDeviceService, IDeviceAssignable, IManagedDeviceItem, IHaveTitle, IDisposable
	{
		private ISdlSensor _sdlSensor;
		public event EventHandler Disposed;

		public bool IsDeviceAssigned { get; private set; }
		public string Title { get; set; }
		public string TitleToolTip { get; set; }
		public void UnAssignDevice()
		{
			_sdlSensor = null;
			IsDeviceAssigned = false;
		}

		public void AssignDevice(ISensor sensor)
		{
			// Sensors that are not ISdlSensor are ignored, which leaves any earlier assignment and
			// IsDeviceAssigned unchanged.
			if (sensor is ISdlSensor sdlSensor)
			{
				_sdlSensor = sdlSensor;
				IsDeviceAssigned = true;
			}
		}

		public byte[] ExecuteRoutine(ushort routineId, byte[] routineArgs, int timeoutMs)
		{
			if (_sdlSensor is null)
			{
				throw new InvalidOperationException("SDL sensor not assigned");
			}

			_sdlSensor.Client.RoutineControlStart(routineId: routineId, args: routineArgs);

			var stopwatch = Stopwatch.StartNew();
			// Time is checked only before each attempt, so a call begun just before the deadline
			// may finish after it. With timeoutMs of zero the routine is still started, but no
			// results are requested and TimeoutException follows.
			while (stopwatch.ElapsedMilliseconds < timeoutMs)
			{
				try
				{
					return _sdlSensor.Client.RoutineControlRequestResults(routineId: routineId, args: routineArgs);
				}
				catch (ServiceException sException)
				{
					if (sException.Nrc == NegativeResponseCode.Request_Sequence_Error)
					{
						//Get the result subfuction on SIMPLE will throw an error NRC36 until the method is ready.
						//100ms ping seems like a reasonable compromise to reduce the stress caused by polling
						Thread.Sleep(100);
					}
					else
					{
						// Any other negative response ends polling at once.
						throw;
					}
				}
			}

			throw new TimeoutException($"Routine results were not available after {timeoutMs}");
		}
		
		public void Dispose()
		{
			// Raises Disposed only; the sensor stays assigned.
			Disposed?.Invoke(sender: this, e: EventArgs.Empty);
		}

		public static IDeviceServiceBuilder GetBuilder()
		{
			return new DeviceServiceBuilder<DeviceRoutineService>
			{
				Title = "Routine",
			};
		}
	}
}
