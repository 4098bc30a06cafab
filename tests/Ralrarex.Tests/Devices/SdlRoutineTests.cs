/*
 * Checks how DeviceRoutineService runs an SDL routine through the client of its assigned sensor.
 * The sensor is a DispatchProxy that answers only the Client getter. RoutineClient logs each start
 * and results call as text, and it answers results requests from a queue of negative responses
 * before returning data. The tests show the start call followed by results polls while the device
 * answers request sequence error, an immediate end on another negative response, and a refusal to
 * run once the device is unassigned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Sdl.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// Routine calls of an SDL device: results are polled while the device answers "request
    /// sequence error", any other negative response ends the call.
    /// </summary>
    public class SdlRoutineTests
    {
        [Fact]
        public void Routine_results_are_polled_until_ready_and_other_negative_responses_end_the_call()
        {
            // Two queued sequence errors: the first two results requests fail and the third
            // returns { 7, 1 }.
            var client = new RoutineClient(NegativeResponseCode.Request_Sequence_Error, NegativeResponseCode.Request_Sequence_Error);
            var service = new DeviceRoutineService();
            service.AssignDevice(SensorWith(client));

            // Routine id 0x0203 appears as 515 in the decimal call log.
            Assert.Equal(new byte[] { 7, 1 }, service.ExecuteRoutine(0x0203, new byte[] { 9 }, 5000));
            // One start and three results calls, the arguments passed with each: two polls
            // answered with sequence errors, the last with data.
            Assert.Equal(new[] { "start 515 9", "results 515 9", "results 515 9", "results 515 9" }, client.Calls);

            // Conditions not correct is not a sequence error, so polling stops at the first
            // results request and the exception carries that code out.
            var failing = new RoutineClient(NegativeResponseCode.Conditions_Not_Correct);
            service.AssignDevice(SensorWith(failing));
            var e = Assert.Throws<ServiceException>(() => service.ExecuteRoutine(0x0203, new byte[] { 9 }, 5000));
            Assert.Equal(NegativeResponseCode.Conditions_Not_Correct, e.Nrc);
            // The start plus a single results call.
            Assert.Equal(2, failing.Calls.Count);
        }

        [Fact]
        public void An_unassigned_service_says_so_and_runs_no_routine()
        {
            var client = new RoutineClient();
            var service = new DeviceRoutineService();
            service.AssignDevice(SensorWith(client));
            Assert.True(service.IsDeviceAssigned);

            service.UnAssignDevice();

            Assert.False(service.IsDeviceAssigned);
            // Once unassigned, the service throws before calling the client, so the call log stays
            // empty.
            Assert.Throws<InvalidOperationException>(() => service.ExecuteRoutine(0x0203, new byte[] { 9 }, 5000));
            Assert.Empty(client.Calls);
        }

        private static ISdlSensor SensorWith(ISdlClient client)
        {
            // DispatchProxy builds an ISdlSensor at runtime whose every member call goes to
            // SensorProxy.Invoke.
            var sensor = DispatchProxy.Create<ISdlSensor, SensorProxy>();
            ((SensorProxy)(object)sensor).Client = client;
            return sensor;
        }

        public class SensorProxy : DispatchProxy
        {
            /// <summary>
            /// Set after creation, because DispatchProxy.Create takes no constructor arguments.
            /// </summary>
            public ISdlClient Client;

            /// <summary>
            /// Only the Client getter is served; any other member the service touches throws, so
            /// the test fails if it uses more of the sensor.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                targetMethod.Name == "get_Client" ? Client : throw new NotSupportedException(targetMethod.Name);
        }

        /// <summary>
        /// Answers each results request with the next queued negative response, then with data.
        /// </summary>
        private class RoutineClient : ISdlClient
        {
            /// <summary>
            /// One code is taken off for each results request.
            /// </summary>
            private readonly Queue<NegativeResponseCode> _answers;

            public RoutineClient(params NegativeResponseCode[] answers) => _answers = new Queue<NegativeResponseCode>(answers);

            public List<string> Calls { get; } = new();

            public byte[] RoutineControlStart(int routineId, byte[] args)
            {
                Calls.Add($"start {routineId} {string.Join(",", args)}");
                return Array.Empty<byte>();
            }

            public byte[] RoutineControlRequestResults(int routineId, byte[] args)
            {
                Calls.Add($"results {routineId} {string.Join(",", args)}");
                // While codes remain, each results request throws with the next one; after that it
                // returns { 7, 1 }.
                return _answers.Count > 0 ? throw new ServiceException(ServiceIdentifier.Routine_Control, _answers.Dequeue()) : new byte[] { 7, 1 };
            }

            public byte[] ReadDataByIdentifier(int id) => throw new NotSupportedException();
            public void WriteDataByIdentifier(int id, byte[] data) => throw new NotSupportedException();
            public void RoutineControlStop(int routineId, byte[] args) => throw new NotSupportedException();
            public Task<byte[]> ReadDataByIdentifierAsync(int id) => throw new NotSupportedException();
            public Task WriteDataByIdentifierAsync(int id, byte[] data) => throw new NotSupportedException();
            public Task<byte[]> RoutineControlStartAsync(int routineId, byte[] args) => throw new NotSupportedException();
            public Task RoutineControlStopAsync(int routineId, byte[] args) => throw new NotSupportedException();
            public Task<byte[]> RoutineControlRequestResultsAsync(int routineId, byte[] args) => throw new NotSupportedException();
            public void GotoExtendedSession() => throw new NotSupportedException();
        }
    }
}
