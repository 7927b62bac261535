/*
 * A TCP client that exchanges XML request and response packets with a communications server. Each
 * API method builds a packet with CreateRequest, which stamps a fresh RequestId, and passes it to
 * ExecuteRequest. SendRequest records a TaskCompletionSource under that id in _pendingRequests
 * before writing the UTF-8 XML, and ExecuteRequest then waits for it within WaitTimeout. Connect
 * opens the socket and starts a background reader: OnDataAsync decodes each chunk into whole
 * documents, and OnDocument completes the matching pending request or raises Packet when the id
 * has no entry. Connect must run before any request, and Login fills SessionId, UserId and
 * PolicyId, which the "My" methods read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Device.UcServer.Client.EventArgs;
using Device.UcServer.Client.Exception;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Networking;
using static IXRIRIX.Common.Extensions.StreamExtensions;
using static IXRIRIX.Common.Extensions.StringExtensions;
using static IXRIRIX.Common.Extensions.TaskExtensions;

namespace Device.UcServer.Client
{
    public class UcClient : IDisposable
    {
        /// <summary>
        /// Milliseconds; ExecuteRequest passes it to GetResultWithin as the bound on waiting for
        /// each reply.
        /// </summary>
        public const int WaitTimeout = 15000;            //  Maximum wait time. 
        public const int DefaultPort = 21050;


        /// <summary>
        /// Forms the middle segment of the string that Login hashes, between the lower-cased user
        /// name and the password; changing it changes every login hash.
        /// </summary>
        private static readonly string dbPasswordHash = "UnifiedCommunications";
        /// <summary>
        /// Prefix that MonitorPeer and UnmonitorPeer both use to build "Peer:{peerId}", so
        /// MonitorEnd names the same monitor that Monitor opened.
        /// </summary>
        private const string PeerMonitorId = "Peer";
        /// <summary>
        /// Background reader created by Connect; Disconnect cancels, awaits and clears it, while
        /// Dispose only cancels and disposes it.
        /// </summary>
        private RunningTask _readingTask;
        /// <summary>
        /// Page size that FetchCallHistory sends as MaxRows.
        /// </summary>
        private const int HistoryRows = 50;
        /// <summary>
        /// Filled from the Login reply; stays null until a Login call returns.
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// Read by GetMyUser and GetMyUserProfile, so those two send a null filter if Login has not
        /// completed.
        /// </summary>
        public string UserId { get; private set; }

        public string PolicyId { get; private set; }

        public TcpClient TcpClient { get; private set; }

        /// <summary>
        /// Set by Connect and cleared by Disconnect; SendBuffer checks it first and throws
        /// InvalidOperationException while it is null.
        /// </summary>
        public Stream Stream { get; private set; }


        /// <summary>
        /// Raised after a request's bytes have been written and flushed, carrying exactly those
        /// bytes.
        /// </summary>
        public event EventHandler<UcDataEventArgs> Sent;

        /// <summary>
        /// Raised with a copy of each raw read before decoding, so one event can hold part of a
        /// document or part of a multi-byte character.
        /// </summary>
        public event EventHandler<UcDataEventArgs> Received;

        /// <summary>
        /// Raised from the reading task for each received document whose RequestId has no entry in
        /// _pendingRequests.
        /// </summary>
        public event EventHandler<UcPacketEventArgs> Packet;

        private string _host = "";

        /// <summary>
        /// Read only by Connect, so a change takes effect on the next Connect.
        /// </summary>
        public string Host
        {
            get => _host;
            set => _host = value;
        }

        private int _port = DefaultPort;
        
        public int Port
        {
            get => _port;
            set => _port = value;
        }

        /// <summary>
        /// Collects decoded text across reads and yields each complete XML document; Connect resets
        /// it so text left from an earlier connection is not prepended.
        /// </summary>
        private readonly ContinuousXmlReader2 _continuousXmlReader = new ContinuousXmlReader2();
        /// <summary>
        /// Maps RequestId to the waiting completion source; SendRequest adds an entry, OnDocument
        /// removes it on a reply, and SendRequest also removes it when the write fails.
        /// </summary>
        private readonly ConcurrentDictionary<string, TaskCompletionSource<DbPacket>> _pendingRequests = new ConcurrentDictionary<string, TaskCompletionSource<DbPacket>>();
        /// <summary>
        /// A single stateful decoder that holds an incomplete UTF-8 sequence from one read until
        /// the next; Connect resets it together with the XML reader.
        /// </summary>
        private readonly Decoder _utf8Decoder = Encoding.UTF8.GetDecoder();


        public UcClient()
        {
        }


        #region API

        #region Authentication

        /// <summary>
        /// Sends the user name upper-cased and the password as EncodeHash of
        /// "name-lower-cased:constant:password", so the caller's casing of the name affects neither
        /// field. For example "Alice" is sent as "ALICE" while the hash covers "alice:…". The
        /// session, user and policy ids are taken from the reply.
        /// </summary>
        public async Task<DbPacket> Login(string application, string username, string password)
        {
            var request = CreateRequest();
            request.set_Value("Command", "Login");
            request.set_Value("UTC", "1");
            request.set_Value("Application", application);
            request.set_Value("User", username.ToUpper());
            request.set_Value("Password", EncodeHash($"{username.ToLower()}:{dbPasswordHash}:{password}"));
            request.set_Value("Transport", "UCClient 4.0");
            // ExecuteRequest throws UcException when Result is neither success nor pending, so on
            // a failed login the three id properties keep their earlier values.
            var response = await ExecuteRequest(request, CancellationToken.None);
            SessionId = response.get_Value("SessionId");
            UserId = response.get_Value("UserId");
            PolicyId = response.get_Value("PolicyId");
            return response;
        }

        public async Task<DbPacket> RequestResource(string resource)
        {
            var request = CreateRequest();
            request.set_Value("Command", "RequestResource");
            request.set_Value("Resource", resource);
            request.set_Value("Version", "4.2");
            var response = await ExecuteRequest(request, CancellationToken.None);
            return response;
        }


        #endregion

        #region Devices

        /// <summary>
        /// Opens a monitor under the caller's monitorRef for the device with this short name,
        /// asking for all fields plus the state, forward and do-not-disturb fields. SendValues is
        /// set to 1. Only the Entities\Entity sub-packet of the reply is returned, not the whole
        /// reply.
        /// </summary>
        public async Task<DbPacket> MonitorDevice(string extension, string monitorRef)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Device");
            request.set_Value("Command", "Monitor");
            request.set_Value("MonitorId", monitorRef);
            request.set_Value("Filter\\ShortName", extension);
            // The Fields entries carry empty values; only their names are set.
            request.set_Value("Fields\\All", "");
            request.set_Value("Fields\\State", "");
            request.set_Value("Fields\\ForwardState", "");
            request.set_Value("Fields\\DndState", "");
            request.set_Value("SendValues", "1");
            var response = await ExecuteRequest(request, CancellationToken.None);

            return response.SubPacket("Entities\\Entity");

        }

        /// <summary>
        /// Same lookup as MonitorDevice without opening a monitor; returns the Entities\Entity
        /// sub-packet.
        /// </summary>
        public async Task<DbPacket> GetDevice(string extension)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Device");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\ShortName", extension);
            request.set_Value("Fields\\All", "");
            var response = await ExecuteRequest(request, CancellationToken.None);

            return response.SubPacket("Entities\\Entity");
        }

        #endregion

        #region Users

        /// <summary>
        /// Uses UserId as Login stored it.
        /// </summary>
        public Task<DbPacket> GetMyUserProfile()
        {
            return GetUserProfile(UserId);
        }

        public async Task<DbPacket> GetUserProfile(string userId)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "UserProfile");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\UserId", userId);
            request.set_Value("Fields\\All", "");
            var response = await ExecuteRequest(request, CancellationToken.None);
            return response.SubPacket("Entities\\Entity");
        }

        /// <summary>
        /// Downloads through the Session entity and base64-decodes the reply's Data value into raw
        /// bytes; Convert.FromBase64String throws FormatException if Data is not valid base64.
        /// </summary>
        public async Task<RawImage> GetPicture(string filename)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Session");
            request.set_Value("Command", "Download");
            request.set_Value("Filename", filename);
            var response = await ExecuteRequest(request, CancellationToken.None);
            
            return new RawImage(Convert.FromBase64String(response.get_Value("Data")));
        }

        #endregion

        #region Contacts

        /// <summary>
        /// Searches Company entities by the Who word filter using search, sorted by DisplayName,
        /// with at most 1000 rows and a Timeout of 15000 in the request. The whole reply is
        /// returned, since it can hold many entities.
        /// </summary>
        public async Task<DbPacket> FetchContacts(string search, string what, string where)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Company");
            request.set_Value("Command", "Get");
            request.set_Value("Timeout", "15000");
            request.set_Value("MaxRows", "1000");
            request.set_Value("Filter\\CompanyWord\\Who", search);
            request.set_Value("Sort\\DisplayName", "");

            var xdoc = await ExecuteRequest(request, CancellationToken.None);
            return xdoc;
        }

        /// <summary>
        /// Looks up one Company entity by id and returns its Entities\Entity sub-packet.
        /// </summary>
        public async Task<DbPacket> GetContact(string contactId)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Company");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\Id", contactId);
            request.set_Value("Fields\\All", "");
            var xdoc = await ExecuteRequest(request, CancellationToken.None);
            return xdoc.SubPacket("Entities\\Entity");
        }

        /// <summary>
        /// Returns the whole reply rather than an entity sub-packet.
        /// </summary>
        public async Task<DbPacket> DeleteContact(string contactId)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Company");
            request.set_Value("Command", "Delete");
            request.set_Value("Filter\\Id", contactId);
            var xdoc = await ExecuteRequest(request, CancellationToken.None);
            return xdoc;
        }

        /// <summary>
        /// A null contactId selects Create; any other value selects Set, filtered by that id. Every
        /// Values entry is written in both cases, each argument passed through ToSafeString.
        /// </summary>
        public async Task<DbPacket> CreateOrUpdateContact(string contactId = null, string contactName = null, string companyName = null, string contactType = null, string phone1 = null, string phone2 = null, string phone3 = null, string address = null, string town = null, string postalCode = null, string web = null, string email = null, string notes = null)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Company");
            if (contactId == null)
            {
                request.set_Value("Command", "Create");
            }
            else
            {
                request.set_Value("Command", "Set");
                request.set_Value("Filter\\Id", contactId);
            }
            request.set_Value("Values\\Contact", contactName.ToSafeString());
            request.set_Value("Values\\Company", companyName.ToSafeString());
            request.set_Value("Values\\Type", contactType.ToSafeString());
            request.set_Value("Values\\Telephone\\Phone1", phone1.ToSafeString());
            request.set_Value("Values\\Telephone\\Phone2", phone2.ToSafeString());
            request.set_Value("Values\\Telephone\\Phone3", phone3.ToSafeString());
            request.set_Value("Values\\Address\\Main\\Street", address.ToSafeString());
            request.set_Value("Values\\Address\\Main\\Town", town.ToSafeString());
            request.set_Value("Values\\Address\\Main\\PostalCode", postalCode.ToSafeString());
            request.set_Value("Values\\Web", web.ToSafeString());
            request.set_Value("Values\\Email", email.ToSafeString());
            request.set_Value("Values\\Notes", notes.ToSafeString());
            var xdoc = await ExecuteRequest(request, CancellationToken.None);
            return xdoc;
        }
        #endregion

        #region Policy
        /// <summary>
        /// Uses UserId as Login stored it.
        /// </summary>
        public Task<DbPacket> GetMyUser()
        {
            return GetUser(UserId);
        }

        /// <summary>
        /// Get a user by its id.
        /// </summary>
        public async Task<DbPacket> GetUser(string id)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "User");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\Id", id);
            request.set_Value("Fields\\All", "");
            var response = await ExecuteRequest(request, CancellationToken.None);

            return response.SubPacket("Entities\\Entity");
        }

        /// <summary>
        /// Get a policy by its id.
        /// </summary>
        public async Task<DbPacket> GetPolicy(string id)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Policy");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\Id", id);
            request.set_Value("Fields\\All", "");
            var response = await ExecuteRequest(request, CancellationToken.None);

            return response.SubPacket("Entities\\Entity");
        }

        /// <summary>
        /// Get the info of an equipment, including its capabilities and location area.
        /// </summary>
        public async Task<DbPacket> GetEquipment(string id)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Equipment");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\Id", id);
            request.set_Value("Fields\\All", "");
            request.set_Value("Fields\\Capabilities", "");
            request.set_Value("Fields\\LocationArea\\All", "");
            var response = await ExecuteRequest(request, CancellationToken.None);

            return response.SubPacket("Entities\\Entity");
        }


        #endregion

        #region Calls

        /// <summary>
        /// Opens a Connection monitor for the device's short name with InitialValues set. The reply
        /// is awaited only so that failures throw, and nothing is returned. Later documents whose
        /// RequestId has no pending entry reach callers only through the Packet event.
        /// </summary>
        public async Task MonitorCalls(string extension, string monitorRef)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Connection");
            request.set_Value("Command", "Monitor");
            request.set_Value("MonitorId", monitorRef);
            request.set_Value("Filter\\Device.ShortName", extension);
            request.set_Value("Fields\\All", "");
            request.set_Value("Fields\\Call\\All", "");
            request.set_Value("InitialValues", "1");
            var response = await ExecuteRequest(request, CancellationToken.None);
        }

        /// <summary>
        /// Returns one page of ConnectionHistory rows for deviceId: at most HistoryRows (50) rows,
        /// with page passed through unchanged as PageNo. The selected fields cover the caller and
        /// called contact and the call-history details.
        /// </summary>
        public async Task<DbPacket> FetchCallHistory(string deviceId, int page)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "ConnectionHistory");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\DeviceId", deviceId);
            request.set_Value("Fields\\Id", "");
            request.set_Value("Fields\\Start", "");
            request.set_Value("Fields\\Direction", "");
            request.set_Value("Fields\\DurationTotal", "");
            request.set_Value("Fields\\ContactTel", "");
            request.set_Value("Fields\\CallHistoryId", "");
            request.set_Value("Fields\\CallerContact\\Id", "");
            request.set_Value("Fields\\CallerContact\\Name", "");
            request.set_Value("Fields\\CallerContact\\ClassType", "");
            request.set_Value("Fields\\CallerContact\\ForeignId", "");
            request.set_Value("Fields\\CalledContact\\Id", "");
            request.set_Value("Fields\\CalledContact\\Name", "");
            request.set_Value("Fields\\CalledContact\\ClassType", "");
            request.set_Value("Fields\\CalledContact\\ForeignId", "");
            request.set_Value("Fields\\CallHistory\\CallerTel", ""); ;
            request.set_Value("Fields\\CallHistory\\CalledTel", "");
            request.set_Value("Fields\\CallHistory\\Missed", "");
            request.set_Value("Fields\\CallHistory\\Recorded", "");
            request.set_Value("Fields\\CallHistory\\Trunk", "");
            request.set_Value("Fields\\CallHistory\\DurationTotal", "");
            request.set_Value("Sort\\Start", "");
            // Must follow the set_Value above, which writes the Sort\Start entry this attribute is
            // attached to.
            request.SubPacket("Sort\\Start").SetAttribute("Order", "desc"); // newest calls first

            request.set_Value("MaxRows", $"{HistoryRows}" );  // only take HistoryRows records at a time
            request.set_Value("PageNo", $"{page}");
            request.set_Value("Timeout", "15000");

            var xdoc = await ExecuteRequest(request, CancellationToken.None);
            return xdoc; ;
        }

        #endregion

        #region Peers

        /// <summary>
        /// Fetches Device entities of class type DE from the database (ForceDb), returning only the
        /// listed fields as the whole reply.
        /// </summary>
        public async Task<DbPacket> FetchDevicePeers()
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Device");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\ClassType", "DE");
            request.set_Value("Fields", "");
            // The comma list is expanded into entries under Fields; this has to happen first
            // because the next line looks up the sp_Device_Photo entry and sets its Expression
            // attribute.
            request.SubPacket("Fields").CreatePackets("Id,ShortName,Name,Department,ClassType,State,Hide,sp_Device_Photo");
            request.SubPacket("Fields\\sp_Device_Photo").SetAttribute("Expression", "''");
            request.set_Value("ForceDb", "1");
            var response = await ExecuteRequest(request, CancellationToken.None);
            return response;
        }

        /// <summary>
        /// Same pattern as FetchDevicePeers for User entities, with three sp_ fields given an
        /// Expression attribute after CreatePackets has created them. Exceptions from
        /// ExecuteRequest reach the caller unchanged.
        /// </summary>
        public async Task<DbPacket> FetchUserPeers()
        {
            DbPacket request = null;

            request = CreateRequest();
            request.set_Value("Entity", "User");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\All", "");
            request.set_Value("Fields", "");
            request.SubPacket("Fields").CreatePackets("Id,CurrentTel,ShortName,Name,Department,ClassType,State,Hide,sp_User_Email,sp_User_Photo,sp_User_Disabled");
            request.SubPacket("Fields\\sp_User_Email").SetAttribute("Expression", "''");
            request.SubPacket("Fields\\sp_User_Photo").SetAttribute("Expression", "''");
            request.SubPacket("Fields\\sp_User_Disabled").SetAttribute("Expression", "''");
            request.set_Value("ForceDb", "1");

            try
            {
                return await ExecuteRequest(request, CancellationToken.None);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Starts monitoring the events of a peer.
        /// </summary>
        public async Task<DbPacket> MonitorPeer(string peerId, bool isUser)
        {
            var request = CreateRequest();
            // isUser picks the entity type, while the monitor id depends only on peerId. For
            // example, peerId 42 gives "Peer:42", which UnmonitorPeer rebuilds to end the monitor.
            request.set_Value("Entity", isUser ? "User" : "Device");
            request.set_Value("Command", "Monitor");
            request.set_Value("MonitorId", $"{PeerMonitorId}:{peerId}");
            request.set_Value("Filter\\Id", peerId);
            request.set_Value("Fields\\All", "");
            request.set_Value("Events", "");
            // Events receives one entry per name in this comma list.
            request.SubPacket("Events").CreatePackets("Id,ShortName,Name,Department,State,Availability,UserState,AgentState,DirectionState,MessageState,ContactState,DndState,ForwardState,DDI,CurrentTel,Location,AbsenceText,Hide,Privacy,Email");
            request.set_Value("InitialValues", "1");
            var response = await ExecuteRequest(request, CancellationToken.None);
            return response;
        }

        /// <summary>
        /// Always queries the Device entity, whatever kind of peer the id belongs to, and returns
        /// the Entities\Entity sub-packet.
        /// </summary>
        public async Task<DbPacket> FetchPeer(string id)
        {
            var request = CreateRequest();
            request.set_Value("Entity", "Device");
            request.set_Value("Command", "Get");
            request.set_Value("Filter\\Id", id);
            request.set_Value("Fields\\All", "");
            var response = await ExecuteRequest(request, CancellationToken.None);

            return response.SubPacket("Entities\\Entity");
        }


        /// <summary>
        /// MonitorEnd carries no Entity; the monitor id alone identifies what to stop.
        /// </summary>
        public async Task<DbPacket> UnmonitorPeer(string peerId)
        {
            var request = CreateRequest();
            request.set_Value("Command", "MonitorEnd");
            request.set_Value("MonitorId", $"{PeerMonitorId}:{peerId}");
            var response = await ExecuteRequest(request, CancellationToken.None);
            return response;
        }

        #endregion

        /// <summary>
        /// Returns "" for empty input. Otherwise it hashes the UTF-16LE bytes (two per character)
        /// plus one extra trailing byte and returns the 16-byte MD5 digest as 32 uppercase hex
        /// characters. For example, "a" becomes 61 00, then 61 00 00 before hashing. Any change to
        /// the encoding or the extra byte changes every result.
        /// </summary>
        private string EncodeHash(string sText)
        {
            if (sText.Length == 0)
                return "";

            var md5 = new MD5CryptoServiceProvider();
            var bytes = Encoding.Unicode.GetBytes(sText);

            // Array.Resize keeps the existing bytes and adds one zero byte at the end.
            Array.Resize(ref bytes, bytes.Length + 1);

            var hash = md5.ComputeHash(bytes);
            var sb = new StringBuilder();

            for (int i = 0; i <= hash.Length - 1; i++)
            {
                // "X2" writes each byte as two uppercase hex digits, for example 0x0A as "0A".
                sb.Append(hash[i].ToString("X2"));
            }

            return sb.ToString();
        }



        #endregion

        #region Commands

        /// <summary>
        /// Send a command to the server, addressed to a device or to a connection.
        /// </summary>
        public async Task<DbPacket> SendCommand(string deviceId, string sCommand, string connectionId, string n1 = "", string p1 = null, string n2 = "", string p2 = null, string n3 = "", string p3 = null, string n4 = "", string p4=null)
        {
            var request = CreateRequest();
            request.set_Value("Command", sCommand);
            // The comparison ignores case, so "makeCall" also selects DEVICE. Device commands are
            // addressed by deviceId, PING gets neither Entity nor Id, and every other command
            // targets the connection given by connectionId.
            switch (sCommand.ToUpper())
            {
                case "MAKECALL":
                case "FASTCALL":
                case "FEATURE":
                case "RESET":
                case "PICKUP":
                case "AGENTLOGIN":
                case "AGENTLOGOUT":
                case "AGENTSTATE":
                    request.set_Value("Entity", "DEVICE");
                    request.set_Value("Id", deviceId);
                    break;
                case "PING":
                    break;
                default:
                    request.set_Value("Entity", "CONNECTION");
                    request.set_Value("Id", connectionId);
                    break;
            }

            // Each optional name/value pair is added only when its name is non-empty; the default
            // "" skips it, and a null name throws NullReferenceException on Length.
            if (n1.Length > 0)
                request.set_Value(n1, p1);

            if (n2.Length > 0)
                request.set_Value(n2, p2);

            if (n3.Length > 0)
                request.set_Value(n3, p3);

            if (n4.Length > 0)
                request.set_Value(n4, p4);

            var response = await ExecuteRequest(request, CancellationToken.None);
            return response;
        }

        /// <summary>
        /// Sends through SendRequest and then waits on its task, within WaitTimeout and ct, as
        /// GetResultWithin applies them. A non-success reply reaches the caller as the UcException
        /// that OnDocument sets.
        /// </summary>
        public async Task<DbPacket> ExecuteRequest(DbPacket request, CancellationToken ct)
        {
            var tcs = await SendRequest(request);
            var response = await tcs.Task.GetResultWithin(WaitTimeout, ct);
            return response;
        }

        /// <summary>
        /// The completion source is registered before writing, so a reply that the reading task
        /// sees before the write returns still finds its entry. RunContinuationsAsynchronously
        /// keeps awaiting callers' code from running inside SetResult on the reading task, which
        /// would hold up further reads. On a failed write the entry is removed and the exception
        /// rethrown.
        /// </summary>
        private async Task<TaskCompletionSource<DbPacket>> SendRequest(DbPacket command)
        {
            var requestId = command.get_Value("RequestId");
            var tcs = new TaskCompletionSource<DbPacket>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pendingRequests.TryAdd(requestId, tcs);
            try
            {
                var bytes = Encoding.UTF8.GetBytes(command.OuterXml);
                await SendBuffer(bytes);
            }
            catch
            {
                _pendingRequests.TryRemove(requestId, out _);
                throw;
            }
            return tcs;
        }


        /// <summary>
        /// Prepare a request, generate a unique id and return the request.
        /// The request id will be copied back in the response.
        /// </summary>
        public static DbPacket CreateRequest()
        {
            // "N" formats the GUID as 32 hex digits without hyphens; the server echoes it so
            // OnDocument can match the reply.
            var guid = Guid.NewGuid().ToString("N");
            var dbPacket = new DbPacket("Packet");
            dbPacket.SetValue("RequestId", guid, false);
            return dbPacket;
        }


        #endregion

        #region Networking

        /// <summary>
        /// Sent is raised only after both the write and the flush have completed; an exception from
        /// either skips the event.
        /// </summary>
        private async Task SendBuffer(byte[] bytes)
        {
            CheckStreamOrThrow();
            await Stream.WriteAsync(bytes, 0, bytes.Length);
            await Stream.FlushAsync();
            Sent?.Invoke(this, new UcDataEventArgs(bytes));
        }

        private void CheckStreamOrThrow()
        {
            if (Stream == null)
                throw new InvalidOperationException("Stream == null!");
        }

        #endregion

        #region Connection

        /// <summary>
        /// Cancels the reader and waits for it, ignoring any error from that. The finally block
        /// then disposes and clears Stream and TcpClient, so later requests throw
        /// InvalidOperationException until Connect runs again.
        /// </summary>
        public async Task Disconnect()
        {
            try
            {
                if (_readingTask != null)
                {
                    await _readingTask.CancelAndWait(true);
                    _readingTask.Dispose();
                    _readingTask = null;
                }
            }
            catch
            {
                //ignore
            }
            finally
            {
                Stream?.Dispose();
                TcpClient?.Dispose();

                Stream = null;
                TcpClient = null;
            }
        }

        /// <summary>
        /// The XML reader and decoder are reset first so leftovers from an earlier connection
        /// cannot merge with new data. The socket connect is bounded to 10 seconds; Item1 is the
        /// client and Item2 its stream. The reader then calls OnDataAsync with reads of up to 1024
        /// bytes until cancelled.
        /// </summary>
        public async Task Connect()
        {
            _continuousXmlReader.Reset();
            _utf8Decoder.Reset();
            var connection = await TcpClientFactory.Default.Connect(Host, Port, TimeSpan.FromSeconds(10), false);
            TcpClient = connection.Item1;
            Stream = connection.Item2;

            _readingTask = RunningTask.Start(ct => Stream.ReadForeverAsync(ct, OnDataAsync, 1024), null);
        }
        #endregion

        #region Network events

        /// <summary>
        /// Rebuilds each document as a DbPacket and matches it by RequestId. A Result of success or
        /// pending, in any case, completes the waiting task with the packet. Any other Result
        /// faults the task with a UcException built from Description, with ErrorCode passed as the
        /// fallback argument. This runs on the reading task.
        /// </summary>
        private void OnDocument(XmlDocument xd)
        {
            var response = new DbPacket(XElement.Parse(xd.OuterXml));
            var requestId = response.get_Value("RequestId");
            if (_pendingRequests.TryRemove(requestId, out var tcs))
            {
                var result = response.get_Value("Result");
                if (result.Equals("success", StringComparison.OrdinalIgnoreCase) || result.Equals("pending", StringComparison.OrdinalIgnoreCase))
                {
                    tcs.SetResult(response);
                }
                else
                {
                   tcs.SetException(new UcException(response.GetString("Description", response.get_Value("ErrorCode")), response));
                }
            }
            else
            {
                // An unmatched document has no waiter, so it goes out only through this event.
                Packet?.Invoke(this, new UcPacketEventArgs(response));
            }
        }

        /// <summary>
        /// Only the first bytesRead bytes of the buffer are valid, so they are copied before use.
        /// The shared decoder holds back an incomplete trailing sequence. For example, if a read
        /// ends after byte C3 of "é" (C3 A9), GetCharCount leaves it out and the next read produces
        /// "é". Each completed document is handled synchronously, in the order received.
        /// </summary>
        private Task OnDataAsync(byte[] bytes, int bytesRead)
        {
            var fragment = new byte[bytesRead];
            Array.Copy(bytes, fragment, bytesRead);
            Received?.Invoke(this, new UcDataEventArgs(fragment));
            var chars = new char[_utf8Decoder.GetCharCount(fragment, 0, fragment.Length)];
            _utf8Decoder.GetChars(fragment, 0, fragment.Length, chars, 0);
            var text = new string(chars);
            foreach (var xd in _continuousXmlReader.Append(text))
            {
                OnDocument(xd);
            }
            return Task.CompletedTask;
        }

        #endregion
        /// <summary>
        /// Unlike Disconnect, this cancels the reader without waiting for it to stop, and leaves
        /// the properties set.
        /// </summary>
        public void Dispose()
        {
            _readingTask?.Cancel();
            _readingTask?.Dispose();
            TcpClient?.Dispose();
            Stream?.Dispose();
        }
    }
}
