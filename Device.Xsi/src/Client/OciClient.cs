/*
 * Holds one TCP connection to an OCI server, with TLS when UseSsl is set, and matches each
 * incoming reply to the single command waiting for it. Connect opens the socket and starts a
 * background loop that decodes incoming bytes, splits them into complete XML documents and passes
 * each to ParseResponse, which completes the shared _pendingRequest source. SendOciCommandAndWait
 * replaces that source, writes the command and waits for the reply or for Timeout. Connect must
 * run before Authenticate or any other command, and the public command methods hold
 * _oneCommandAtATimeLock so their multi-step exchanges are not interleaved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.Utils;

namespace Device.Xsi.Client
{

    public class OciClient : IDisposable
    {
        /// <summary>
        /// XML Schema instance namespace, used for the xsi prefix declarations and for the xsi:type
        /// attribute that carries the command name in both requests and replies.
        /// </summary>
        private const string XmlNamespace = "http://www.w3.org/2001/XMLSchema-instance";
        /// <summary>
        /// _writerLock covers one write-and-wait exchange, because only one _pendingRequest can be
        /// outstanding at a time. _oneCommandAtATimeLock is held by the public methods across all
        /// their exchanges, so Authenticate's two requests run back to back.
        /// </summary>
        private readonly AsyncLock _writerLock = new();
        private readonly AsyncLock _oneCommandAtATimeLock = new();

        private RunningTask _task;
        private TcpClient _client;
        private Stream _stream;
        /// <summary>
        /// Completion source for the one request in flight; it is replaced on every send and
        /// completed from the read loop by ParseResponse.
        /// </summary>
        private TaskCompletionSource<Response> _pendingRequest;
        /// <summary>
        /// Set fresh on each Connect and written into the sessionId element of every request sent
        /// on that connection.
        /// </summary>
        private string _sessionId;
        /// <summary>
        /// Count of replies still owed to requests that timed out; ParseResponse drops that many
        /// incoming documents before it matches replies again.
        /// </summary>
        private int _staleResponses;
        public string Server { get; set; }
        /// <summary>
        /// Milliseconds; used both as the connect timeout and as the wait for each command's reply.
        /// </summary>
        public int Timeout { get; set; } = 15_000;
        /// <summary>
        /// Used only to decode bytes read from the socket; requests are always encoded as UTF-8 in
        /// SendOciCommandAndWait.
        /// </summary>
        public Encoding Encoding { get; set; } = Encoding.GetEncoding("ISO-8859-1");
        public int Port { get; set; } = 2208;
        public int SslPort { get; set; } = 2209;
        /// <summary>
        /// A Version of 22 or above selects the LoginRequest22 path in Authenticate. Lower values,
        /// including the default 14, use the nonce-signed LoginRequest14sp4 login.
        /// </summary>
        public bool UseSsl { get; set; } = true; public int Version { get; set; } = 14;
        public string User { get; set; }
        public string Password { get; set; }

        public async Task Connect()
        {
            string connectHost = Server;
            // Without an explicit port, UseSsl picks between SslPort and Port, which default to
            // 2209 and 2208.
            int connectPort = UseSsl ? SslPort : Port;

            //Maybe combined with a port?
            var split = Server.Split(':');

            // Only exactly one colon counts as host:port, e.g. "host:3000" connects to host on
            // 3000. A value with more colons is used whole with the default port, and a
            // non-numeric port makes int.Parse throw.
            if (split.Length == 2)
            {
                connectHost = split[0];
                connectPort = int.Parse(split[1]);
            }

            var (client, stream) = await TcpClientFactory.Default.Connect
            (
                connectHost,
                connectPort,
                TimeSpan.FromMilliseconds(Timeout),
                UseSsl
            );

            // Each connection gets its own session id: "Connect:" followed by a 36-character GUID
            // in D format.
            _sessionId = "Connect:" + Guid.NewGuid().ToString("D");

            _client = client;
            _stream = stream;
            // Reset so that drops left over from an earlier connection do not discard replies on
            // this one.
            _staleResponses = 0;

            // Kept across reads so a document split over several chunks is assembled before it is
            // yielded; syntax errors are not suppressed.
            var reader = new ContinuousXmlReader(
                ignoreSyntaxErrorExceptions: false);

            // Callback for each chunk read into the 1024-byte buffer; only the first bytesRead
            // bytes are valid, so just those are copied before decoding.
            async Task Read(byte[] bytes, int bytesRead)
            {
                var buffer = new byte[bytesRead];

                Array.Copy(bytes, buffer, bytesRead);

                var str = Encoding.GetString(buffer);

                // Append can yield zero, one or several complete documents per chunk, and each is
                // matched in arrival order.
                foreach (var doc in reader.Append(str))
                {
                    // An exception from ParseResponse is caught here, so it does not propagate out
                    // of the read callback.
                    try
                    {
                        await ParseResponse(doc);
                    }
                    catch {
                    }                    
                }
            }

            // Starts the background read loop with a 1024-byte buffer; Disconnect cancels it.
            _task = RunningTask.Start((ct) => _stream.ReadForeverAsync(ct, Read,1024), null);
        }


        /// <summary>
        /// Result of the service assignment list request: the column headings, plus one array of
        /// column values per row.
        /// </summary>
        public class ServiceAssignmentListCommand
        {
            public string[] ColHeadings { get; set; }
            public string[][] Rows { get; set; }
        }

        /// <summary>
        /// Requests the assignment table for User and flattens it; e.g. a table with 2 colHeading
        /// and 3 row elements gives ColHeadings of length 2 and Rows of 3 arrays. A reply without
        /// servicePacksAssignmentTable leaves el null, and the projection then throws.
        /// </summary>
        public async Task<ServiceAssignmentListCommand> GetUserServiceAssignmentListRequest()
        {
            using (await _oneCommandAtATimeLock.LockAsync())
            {
                var response = await SendOciCommandAndWait(Commands.UserServiceGetAssignmentListRequest,
                    new Dictionary<string, string>
                    {
                        ["userId"] = User
                    });

                var el = response.Command.Element("servicePacksAssignmentTable");

                return new ServiceAssignmentListCommand()
                {
                    ColHeadings = el.Elements("colHeading").Select((s)=>s.Value).ToArray(),
                    Rows = el.Elements("row").Select((s)=>s.Elements("col").Select((z)=>z.Value).ToArray()).ToArray(),

                };

            }

        }

        /// <summary>
        /// Runs the login handshake: an AuthenticationRequest first, then a login request whose
        /// form depends on Version. A reply of an unexpected type raises InvalidOperationException
        /// carrying that type, and a commandData/User/Failure element raises OciException carrying
        /// its failureCause.
        /// </summary>
        public async Task Authenticate()
        {
            using (await _oneCommandAtATimeLock.LockAsync())
            {
                //Authentication request
                var res = await SendOciCommandAndWait(Commands.AuthenticationRequest, new Dictionary<string, string>
                {
                    ["userId"] = User
                });

                // Type is the reply's xsi:type value, compared without regard to case.
                if (!res.Type.Equals(Responses.AuthenticationResponse, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidOperationException(res.Type);
                }

                var f = res.Command.XPathSelectElement("commandData/User/Failure");

                if (f != null)
                {
                    throw new OciException(f.GetAttributeValue("failureCause"));
                }

                // At Version 22 or above the password is sent as given. Below that, the nonce from
                // the AuthenticationResponse is used to sign it through HashPassword.
                if (Version >= 22)
                {
                    //Log in request version 22
                    var loginRes = await SendOciCommandAndWait(Commands.LoginRequest22,
                        new Dictionary<string, string>()
                            .AddInline("userId", User)
                            .AddInline("password", Password));

                    if (!loginRes.Type.Equals(Responses.LoginResponse22, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidOperationException(loginRes.Type);
                    }

                    // This checks the login response body for a failure.
                    f = loginRes.Command.XPathSelectElement("commandData/User/Failure");

                    if (f != null)
                    {
                        throw new OciException(f.GetAttributeValue("failureCause"));
                    }

                    return;
                }
                else
                {
                    //LoginRequest14sp4
                    var nonce = res.Command.Element("nonce").Value;
                    // The login response here is checked for a failure in its body.
                    var loginRes = await SendOciCommandAndWait(Commands.LoginRequest14Sp4,
                        new Dictionary<string, string>()
                            .AddInline("userId", User)
                            .AddInline("signedPassword", HashPassword(Password, nonce)));

                    f = loginRes.Command.XPathSelectElement("commandData/User/Failure");

                    if (f != null)
                    {
                        throw new OciException(f.GetAttributeValue("failureCause"));
                    }
                }
            }
        }

        /// <summary>
        /// Cancels and awaits the read loop, then releases the stream and client. The finally block
        /// runs even if cancelling throws, and nulling the fields lets Connect be called again.
        /// </summary>
        public async Task Disconnect()
        {
            try
            {
                if (_task != null)
                {
                    await _task.CancelAndWait(true);
                    _task.Dispose();
                    _task = null;
                }                
            }
            catch {
            }
            finally
            {
                _stream?.Dispose();
                _client?.Dispose();
                _stream = null;
                _client = null;
            }
            
        }

        /// <summary>
        /// Builds one request document: a root in namespace "C" with protocol="OCI", a sessionId
        /// element, and a command element whose xsi:type is the command name. Each payload entry
        /// becomes a child of command, in the dictionary's enumeration order. E.g.
        /// AuthenticationRequest with userId=alice gives a command of that xsi:type holding
        /// &lt;userId&gt;alice&lt;/userId&gt;.
        /// </summary>
        public static XDocument BuildDocument(string sessionId, string command, IDictionary<string, string> payload = null)
        {
            var root = new XElement((XNamespace)"C" + "BroadsoftDocument").WithAttribute("protocol", "OCI").WithAttribute(XNamespace.Xmlns + "xsi", XmlNamespace);

            // xmlns="" places sessionId, and below it command, in no namespace instead of the
            // root's "C" namespace.
            root.Add(new XElement("sessionId").WithAttribute("xmlns", "").WithValue(sessionId));

            var cmd = new XElement("command").WithAttribute("xmlns", "").WithAttribute(XNamespace.Xmlns + "xsi", XmlNamespace).WithAttribute((XNamespace)XmlNamespace + "type", command);

            if (payload != null)
            {
                foreach (var item in payload)
                {
                    cmd.Add(new XElement(item.Key).WithValue(item.Value));
                }
            }

            root.Add(cmd);

            return new XDocument(
            new XDeclaration("1.0", "utf-8", ""),
            root);
        }

        /// <summary>
        /// Command names written as the xsi:type value. The 14sp4 name is spelled out because its
        /// casing differs from the constant's name.
        /// </summary>
        static class Commands
        {
            public const string AuthenticationRequest = nameof(AuthenticationRequest);
            public const string LoginRequest22 = nameof(LoginRequest22);
            public const string LoginRequest14Sp4 = "LoginRequest14sp4";
            public const string UserServiceGetAssignmentListRequest = nameof(UserServiceGetAssignmentListRequest);
        }

        /// <summary>
        /// Reply type names compared with the xsi:type of incoming documents.
        /// </summary>
        static class Responses
        {
            public const string AuthenticationResponse = nameof(AuthenticationResponse);
            public const string LoginResponse22 = nameof(LoginResponse22);
            public const string ErrorResponse = "c:ErrorResponse";
        }

        /// <summary>
        /// Sends one command and waits for the next matched reply. The source is created with
        /// RunContinuationsAsynchronously, so completing it from the read loop does not run the
        /// waiting caller's code on that loop.
        /// </summary>
        private async Task<Response>  SendOciCommandAndWait(string command, IDictionary<string, string> payload = null)
        {
            using (await _writerLock.LockAsync())
            {             

                _pendingRequest = new TaskCompletionSource<Response>(TaskCreationOptions.RunContinuationsAsynchronously);
                
                var doc = BuildDocument(_sessionId, command, payload).SaveToString();

                var data = Encoding.UTF8.GetBytes(doc);

                await _stream.WriteAsync(data, 0, data.Length);
                await _stream.FlushAsync();

                var timeoutTask = Task.Delay(Timeout);
                var requestTask = _pendingRequest.Task;

                // On timeout the request is cancelled, and its late response is skipped so it
                // cannot complete the next command's fresh source.
                if (timeoutTask == await Task.WhenAny(timeoutTask, requestTask))
                {
                    if (_pendingRequest.TrySetCanceled())
                        System.Threading.Interlocked.Increment(ref _staleResponses);
                    throw new OperationCanceledException($"Oci timeout");
                }

                // The task has already completed here, so Result does not block. If ParseResponse
                // faulted it, Result throws an AggregateException that wraps the OciException.
                return requestTask.Result;
            }         
        }

        /// <summary>
        /// A parsed reply: Type is the command element's xsi:type and Command is that element.
        /// </summary>
        private class Response
        {
            public Response(string type, XElement command)
            {
                Type = type;
                Command = command;
            }
            public string Type { get; }
            public XElement Command { get; }
        }

        /// <summary>
        /// Carries server failure text: a failureCause from a login or authentication Failure
        /// element, or the summary of an error reply.
        /// </summary>
        public class OciException : Exception
        {
            public OciException(string failure) : base(failure)
            {
            }
        }

        /// <summary>
        /// Runs on the read loop for each complete document. While replies are owed to timed-out
        /// requests, each document only decrements the count; e.g. after one timeout the next
        /// document is discarded and the one after it is matched to the current request.
        /// </summary>
        private Task ParseResponse(XmlDocument doc)
        {
            if (_staleResponses > 0)
            {
                System.Threading.Interlocked.Decrement(ref _staleResponses);
                return Task.CompletedTask;
            }

            // Selects the command child of whatever root element the reply has.
            var commandType = doc.ToXDocument().XPathSelectElement("/*/command");

            var type = commandType.GetAttributeValue((XNamespace)XmlNamespace + "type");

            // An error reply faults the pending request with the text of its summary element.
            if (type == "c:ErrorResponse")
            {
                _pendingRequest.SetException(new OciException(commandType.Element("summary").Value));
            }

            _pendingRequest.SetResult(new Response(type, commandType));

            return Task.CompletedTask;
        }

        /// <summary>
        /// Signs the password with the server nonce. It takes the SHA-1 of the ASCII password as 40
        /// lowercase hex characters, then the MD5 of nonce + ":" + that hex with the whole string
        /// lowercased (the nonce included), and returns it as 32 lowercase hex characters.
        /// </summary>
        private string HashPassword(string password, string nonce)
        {
            var encoder = Encoding.ASCII.GetEncoder();

            var md5 = new MD5CryptoServiceProvider();
            var sha1 = new SHA1CryptoServiceProvider();

            // The buffer length equals the character count, which matches ASCII's one byte per
            // character.
            byte[] buffer = new byte[password.Length];

            encoder.GetBytes(password.ToCharArray(), 0, password.Length, buffer, 0, true);

            byte[] h1 = sha1.ComputeHash(buffer);

            StringBuilder stringBuilder1 = new StringBuilder();

            for (int index = 0; index < h1.Length; ++index)
                stringBuilder1.Append(h1[index].ToString("x2"));

            password = (nonce + ":" + stringBuilder1).ToLower();
            buffer = new byte[password.Length];
            encoder.GetBytes(password.ToCharArray(), 0, password.Length, buffer, 0, true);
            byte[] hash = md5.ComputeHash(buffer);
            StringBuilder stringBuilder2 = new StringBuilder();
            for (int index = 0; index < hash.Length; ++index)
                stringBuilder2.Append(hash[index].ToString("x2"));
            return stringBuilder2.ToString().ToLower();
        }

        /// <summary>
        /// Closes and disposes the client and stream; unlike Disconnect, it does not cancel _task
        /// or null the fields.
        /// </summary>
        public void Dispose()
        {
            _client?.Close();
            _client?.Dispose();
            _stream?.Dispose();
        }
    }
}
