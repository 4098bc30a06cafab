/*
 * Executes a request and returns its response, or every response to a functional request.
 * responseExpected defaults to true, and timeouts are in milliseconds.
 */
using System;
using System.Collections.Generic;

namespace Lorsavo.Sdl.SdlClientLibrary.Uds
{
    public interface ISessionLayer : IDisposable
    {
        Response ExecuteRequest(Request request, bool responseExpected = true);
        IEnumerable<Response> ExecuteFunctionalRequest(Request request, bool responseExpected = true);
        uint RequestTimeoutMs { get; set; }
        uint P2ServerMs { get; set; }
    }
}
