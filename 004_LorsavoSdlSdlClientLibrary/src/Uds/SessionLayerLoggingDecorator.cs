/*
 * Wraps another ISessionLayer and writes Info entries on the session log layer around each
 * request: first the request, then each response as a Confirmation, or a note that none was
 * expected. Timeout properties pass straight through to the wrapped layer, and Dispose disposes
 * it.
 */
using Lorsavo.Common.Logging;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.Uds;

public class SessionLayerLoggingDecorator : ISessionLayer
{
	private readonly ICommunicationLogger _logger;
	private readonly ISessionLayer _sessionLayer;

	public uint RequestTimeoutMs
	{
		get => _sessionLayer.RequestTimeoutMs;
		set => _sessionLayer.RequestTimeoutMs = value;
	}

	public uint P2ServerMs
	{
		get => _sessionLayer.P2ServerMs;
		set => _sessionLayer.P2ServerMs = value;
	}

	public SessionLayerLoggingDecorator(ISessionLayer sessionLayer, ICommunicationLogger logger)
	{
		_logger = logger;
		_sessionLayer = sessionLayer;
	}

	public Response? ExecuteRequest(Request request, bool responseExpected = true)
	{
		// The entry records the P2 and P6 timeouts in force for this call, read through to the
		// wrapped layer.
		_logger.Info(LogLayer.Session, Direction.Request, $"{request.ToLogMessage()}\tP2: {P2ServerMs} ms\tP6: {RequestTimeoutMs} ms");
		// If the wrapped call throws, only the request entry is written.
		var response = _sessionLayer.ExecuteRequest(request, responseExpected);
		if (responseExpected)
		{
			_logger.Info(LogLayer.Session, Direction.Confirmation, response.ToLogMessage());
		}
		else
		{
			_logger.Info(LogLayer.Session, Direction.Unkown, $"No response expected");
		}
		return response;
	}

	public IEnumerable<Response> ExecuteFunctionalRequest(Request request, bool responseExpected = true)
	{
		// Unlike ExecuteRequest, the timeouts are not included in this request entry.
		_logger.Info(LogLayer.Session, Direction.Request, request.ToLogMessage());

		/* ensure, that the request is actually done immediately by converting the results to a list */
		var responses = _sessionLayer.ExecuteFunctionalRequest(request, responseExpected).ToList();
		if (responseExpected)
		{
			foreach (var response in responses)
			{
				_logger.Info(LogLayer.Session, Direction.Confirmation, response.ToLogMessage());
			}
		}
		else
		{
			_logger.Info(LogLayer.Session, Direction.Unkown, $"No response expected");
		}
		// Returns the materialized list, so callers get the same responses that were logged
		// without the request running again.
		return responses;
	}
	public void Dispose()
	{
		_sessionLayer.Dispose();
	}
}
