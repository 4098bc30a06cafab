/*
 * Sends UDS requests through a transport layer and waits for replies delivered by the transport's
 * events, applying P2 and P6 timeouts and retries. Transport event handlers push responses into a
 * concurrent queue and set a start-of-message flag, while the request methods, serialized by one
 * lock, clear that state, transmit and poll the queue. ExecuteRequest waits for a single response
 * per attempt; ExecuteFunctionalRequest collects every response that arrives until none has
 * arrived for RequestTimeoutMs.
 */
using Lorsavo.Common.Logging;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Hardware;
using Lorsavo.Sdl.SdlClientLibrary.Transport;
using Lorsavo.Sdl.SdlClientLibrary.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Lorsavo.Sdl.SdlClientLibrary.Uds;

public class SessionLayer : ISessionLayer
{
	private readonly ICommunicationLogger? _logger;
	private readonly object _lock = new();
	/// <summary>
	/// Filled from the transport's ResponseReceived handler, which does not take _lock, and drained
	/// by the polling loops.
	/// </summary>
	private readonly ConcurrentQueue<Response> _responses = new();
	private readonly AutoResetEvent _waitForStartOfMessageIndication = new(false);
	private readonly IStopwatch _stopwatch;
	private readonly ITransportLayer _transportLayer;
	/// <summary>
	/// Set by the start-of-message handler and cleared before each attempt; CheckP2ServerTimeout
	/// reads it.
	/// </summary>
	private bool _startOfMessageIndicationReceived = false;

	/// <summary>
	/// Number of extra attempts after the first; the default of 1 gives two attempts in total.
	/// </summary>
	public int RetryCount { get; set; } = 1;

	public uint RequestTimeoutMs { get; set; } = 2000;

	public uint P2ServerMs { get; set; } = 500;

	public SessionLayer(ITransportLayer transportLayer, ICommunicationLogger? logger = null, IStopwatch stopwatch = null)
	{
		_transportLayer = transportLayer;
		_logger = logger;
		_stopwatch = stopwatch;
		// Handlers are attached in the constructor, before any request can be sent, so replies
		// raised during Transmit reach the queue.
		_transportLayer.ResponseReceived += TransportLayer_ResponseReceived;
		_transportLayer.StartOfMessageIndication += TransportLayer_StartOfMessageIndication;
		if (stopwatch == null)
		{
			_stopwatch = new Stopwatch();
		}
	}

	public IEnumerable<Response> ExecuteFunctionalRequest(Request request, bool responseExpected = true)
	{
		var responses = new List<Response>();
		lock (_lock)
		{
			_stopwatch.Restart();

			ResetStates();
			_transportLayer.Transmit(request);

			if (!responseExpected)
			{
				return Enumerable.Empty<Response>();
			}

			// Each received response restarts the stopwatch, so collection ends only after
			// RequestTimeoutMs with no new response; with 2000 ms and replies at 300 and 900 ms,
			// the loop exits about 2900 ms after the first restart. The loop polls without
			// sleeping.
			while (_stopwatch.ElapsedMilliseconds < RequestTimeoutMs)
			{
				if (_responses.TryDequeue(out var response))
				{
					responses.Add(response);
					_stopwatch.Restart();
				}
			}
		}

		return responses;
	}

	public Response? ExecuteRequest(Request request, bool responseExpected = true)
	{
		int maxAttempts = RetryCount + 1;
		int currentAttempt = 0;

		lock (_lock)
		{
			while (true)
			{
				try
				{
					// Clearing the queue and flag before each attempt discards replies left over
					// from an earlier attempt or request.
					ResetStates();
					currentAttempt++;

					/* transmit message / transport layer */
					_transportLayer.Transmit(request);
					// Without an expected response the method returns null right after a
					// successful transmit; a Transmit that throws is still retried.
					if (!responseExpected)
					{
						return null;
					}
					
					// The stopwatch starts after transmit, so both timeouts are measured from the
					// end of sending.
					_stopwatch.Restart();

					/* wait for start of message indication */
					_waitForStartOfMessageIndication.WaitOne((int)P2ServerMs);

					/* wait for response */
					while (true)
					{
						if (_responses.TryDequeue(out var returnValue))
						{
							return returnValue;
						}

						var elapsedMilliseconds = _stopwatch.ElapsedMilliseconds;
						// With P2ServerMs 500 and RequestTimeoutMs 2000, an attempt fails after
						// just over 500 ms if no start-of-message indication arrived, otherwise
						// after just over 2000 ms if no response was queued; P6 uses the larger of
						// the two values.
						CheckP2ServerTimeout(elapsedMilliseconds, _startOfMessageIndicationReceived);
						CheckP6ClientTimeout(elapsedMilliseconds);
					}
				}
				catch (Exception ex)
				{
					// Any exception, including timeouts and transport errors, is retried until
					// maxAttempts is reached; the last one is logged and rethrown with its
					// original stack.
					if (currentAttempt >= maxAttempts)
					{
						LogError($"Request failed after {currentAttempt} attempts: {ex.Message}", ex);
						throw;
					}
					else
					{
						LogWarning($"Attempt {currentAttempt} failed: {ex.Message}", ex);
					}
				}
			}
		}
	}

	public void Dispose()
	{
		// Handlers are detached before the transport is disposed so it no longer calls into this
		// object.
		_transportLayer.StartOfMessageIndication -= TransportLayer_StartOfMessageIndication;
		_transportLayer.ResponseReceived -= TransportLayer_ResponseReceived;
		_transportLayer.Dispose();
	}

	private void LogError(string message, Exception exception)
	{
		_logger?.Error(LogLayer.Session, Direction.Unkown, message, exception);
	}

	private void LogWarning(string message, Exception exception)
	{
		_logger?.Warning(LogLayer.Session, Direction.Unkown, message, exception);
	}

	private void CheckP6ClientTimeout(long elapsedMilliseconds)
	{
		if (elapsedMilliseconds > Math.Max(RequestTimeoutMs, P2ServerMs))
		{
			throw new TimeoutException($"P6Client timeout after {elapsedMilliseconds} ms");
		}
	}

	private void CheckP2ServerTimeout(long elapsedMilliseconds, bool startOfMessageIndicationReceived)
	{
		if (elapsedMilliseconds > P2ServerMs && !startOfMessageIndicationReceived)
		{
			throw new TimeoutException($"P2Server timeout after {elapsedMilliseconds} ms");
		}
	}

	private void ResetStates()
	{
		_startOfMessageIndicationReceived = false;
		_responses.Clear();
	}

	private void TransportLayer_StartOfMessageIndication(object sender, EventArgs e)
	{
		_startOfMessageIndicationReceived = true;
		_waitForStartOfMessageIndication.Set();
	}

	private void TransportLayer_ResponseReceived(object sender, ResponseReceivedEventArgs e)
	{
		_responses.Enqueue(e.Response);
	}
}
