/*
 * Turns the JSON request protocol of the master into typed calls. Each method takes a fresh
 * correlation id, builds a Request for a path, passes it to the request handler and checks that
 * the reply carries the same id. The method returns only when the reply code is Ok. Otherwise it
 * throws an exception built from the reply code, or, for code 531, from the hex error string. Read
 * and write paths get their "getdata" or "setdata" service suffix added when it is missing.
 */
using System;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class IoTApi : IIoTApi
    {
        /// <summary>
        /// Source of the id stamped on each request and compared against the reply.
        /// </summary>
        private readonly ICorrelationIdProvider _cip;
        private readonly IRequestHandler _requestHandler;

        internal IoTApi(IRequestHandler requestHandler, ICorrelationIdProvider correlationIdProvider)
        {
            _requestHandler = requestHandler;
            _cip = correlationIdProvider;
        }

        /// <summary>
        /// The value travels as hex text: {0x01, 0x02} is sent as "0102". A mismatched correlation
        /// id throws ProtocolException before the code is checked.
        /// </summary>
        public void IolWriteACyclic(int portId, int index, int subindex, byte[] value)
        {
            var request = new Request(CodeId.Request, _cip.Next(), $"/iolinkmaster/port[{portId}]/iolinkdevice/iolwriteacyclic");
            request.Data.Add("index", index);
            request.Data.Add("subindex", subindex);
            request.Data.Add("value", Helper.BytesToString(value));

            var response = _requestHandler.Handle<Response>(request);

            CheckCorrelationIdAndThrow(response, request);

            if (response.Code == (int)ReturnCode.Ok)
            {
                return;
            }

            throw CreateException(response.Code, response.ErrorCode);
        }

        /// <summary>
        /// Success needs an Ok code plus a string "value", which is decoded from hex into bytes.
        /// </summary>
        public byte[] IolReadACyclic(int portId, int index, int subindex)
        {
            var request = new Request(CodeId.Request, _cip.Next(), $"/iolinkmaster/port[{portId}]/iolinkdevice/iolreadacyclic");
            request.Data.Add("index", index);
            request.Data.Add("subindex", subindex);

            GetDataResponse response = _requestHandler.Handle<GetDataResponse>(request);

            CheckCorrelationIdAndThrow(response, request);

            // An Ok reply without a string "value" still falls through to CreateException with the
            // Ok code.
            if (response.Code == (int)ReturnCode.Ok && response.Data.ContainsKey("value"))
            {
                if (response.Data["value"] is string tmp)
                {
                    return Helper.StringToBytes(tmp);
                }
            }

            throw CreateException(response.Code, response.ErrorCode);
        }

        /// <summary>
        /// "/deviceinfo/vendor" is sent as "/deviceinfo/vendor/getdata"; a path already ending in
        /// "getdata" is left as is.
        /// </summary>
        public GetDataResponse GetData(string path)
        {
            path = CheckServiceInPath(path, "getdata");

            var request = new Request(CodeId.Request, _cip.Next(), path);
            GetDataResponse response = _requestHandler.Handle<GetDataResponse>(request);

            CheckCorrelationIdAndThrow(response, request);

            if (response.Code == (int)ReturnCode.Ok)
            {
                return response;
            }

            throw CreateException(response.Code, response.ErrorCode);
        }

        /// <summary>
        /// All paths go in one request as the "datatosend" array. No service suffix is added to
        /// them, and per-path results come back inside Data.
        /// </summary>
        public GetDataMultiResponse GetDataMulti(string[] paths)
        {
            var request = new Request(CodeId.Request, _cip.Next(), "/getdatamulti");
            request.Data.Add("datatosend", paths);

            GetDataMultiResponse response = _requestHandler.Handle<GetDataMultiResponse>(request);

            CheckCorrelationIdAndThrow(response, request);

            if (response.Code == (int)ReturnCode.Ok)
            {
                return response;
            }

            throw CreateException(response.Code, response.ErrorCode);
        }

        /// <summary>
        /// Bytes are sent as hex text in "newvalue", for example {0xFF} as "FF".
        /// </summary>
        public Response SetData(string path, byte[] data)
        {
            path = CheckServiceInPath(path, "setdata");

            var request = new Request(CodeId.Request, _cip.Next(), path);
            request.Data.Add("newvalue", Helper.BytesToString(data));

            var response = _requestHandler.Handle<Response>(request);

            CheckCorrelationIdAndThrow(response, request);

            if (response.Code == (int)ReturnCode.Ok)
            {
                return response;
            }

            throw CreateException(response.Code, response.ErrorCode);
        }

        /// <summary>
        /// The integer is placed in "newvalue" as a number, not as hex text.
        /// </summary>
        public Response SetData(string path, int data)
        {
            path = CheckServiceInPath(path, "setdata");

            var request = new Request(CodeId.Request, _cip.Next(), path);
            request.Data.Add("newvalue", data);

            var response = _requestHandler.Handle<Response>(request);

            CheckCorrelationIdAndThrow(response, request);

            if (response.Code == (int)ReturnCode.Ok)
            {
                return response;
            }

            throw CreateException(response.Code, response.ErrorCode);
        }

        /// <summary>
        /// The path has no leading slash, and a null reply is turned into an exception before the
        /// id check reads it.
        /// </summary>
        public GetDataResponse GetIdentity()
        {
            string path = "getidentity";

            var request = new Request(CodeId.Request, _cip.Next(), path);
            GetDataResponse response = _requestHandler.Handle<GetDataResponse>(request);

            if (response == null)
            {
                throw CommunicationErrorHandler.CreateExceptionForMethod(nameof(GetIdentity), "Response is null");
            }

            CheckCorrelationIdAndThrow(response, request);

            if (response.Code == (int)ReturnCode.Ok)
            {
                return response;
            }

            throw CreateException(response.Code, response.ErrorCode);
        }

        /// <summary>
        /// Same pattern as GetIdentity, using the "gettree" path.
        /// </summary>
        public GetDataResponse GetTree()
        {
            var path = "gettree";

            var request = new Request(CodeId.Request, _cip.Next(), path);
            GetDataResponse response = _requestHandler.Handle<GetDataResponse>(request);

            if (response == null)
            {
                throw CommunicationErrorHandler.CreateExceptionForMethod(nameof(GetTree), "Response is null");
            }

            CheckCorrelationIdAndThrow(response, request);

            if (response.Code == (int)ReturnCode.Ok)
            {
                return response;
            }

            throw CreateException(response.Code, response.ErrorCode);
        }

        /// <summary>
        /// Only code 531 reads errorCode; any other code is passed to the handler as is.
        /// </summary>
        private Exception CreateException(int code, string errorCode)
        {
            if (code == 531)
            {
                return CommunicationErrorHandler.CreateException(GetIoLinkErrorCode(errorCode));
            }

            return CommunicationErrorHandler.CreateException(code);
        }

        /// <summary>
        /// A reply to a different request, for example a late one, is rejected by id here.
        /// </summary>
        private static void CheckCorrelationIdAndThrow(Response response, Request request)
        {
            if (response.CorrelationId != request.CorrelationId)
            {
                throw new ProtocolException($@"Correlation id of request ({request.CorrelationId}) and response ({response.CorrelationId}) do not match!");
            }
        }

        /// <summary>
        /// Decodes the hex error string. One byte gives that byte ("80" gives 0x80). With two or
        /// more bytes, the array is reversed and the first two bytes of the result are read, so on
        /// a little-endian host "8011" gives 0x8011, and longer strings use their last two bytes. A
        /// null, empty or single-character string gives 0x8000.
        /// </summary>
        private static int GetIoLinkErrorCode(string errorString)
        {
            if (!string.IsNullOrEmpty(errorString))
            {
                var data = Helper.StringToBytes(errorString);
                if (data.Length == 1)
                {
                    return data[0];
                }

                if (data.Length >= 2)
                {
                    return BitConverter.ToUInt16(data.Reverse().ToArray(), 0);
                }
            }

            return 0x8000;
        }

        /// <summary>
        /// Adds the service as a new path segment only when the path does not already end with it.
        /// "/a/" becomes "/a/getdata", and "/a" also becomes "/a/getdata".
        /// </summary>
        private static string CheckServiceInPath(string path, string service)
        {
            if (!path.EndsWith(service))
            {
                if (path.EndsWith("/"))
                {
                    path += service;
                }
                else
                {
                    path = path + @"/" + service;
                }
            }

            return path;
        }
    }
}
