/*
 * Connects the application to a NetSapiens server and exposes telephony, call-history, peer and
 * agent features that share one connection. The keep-alive loop builds the connection when none is
 * usable. To do so it gets or refreshes an access token, creates a logging REST client and socket
 * client, looks up the subscriber and its devices, and subscribes the socket to call and presence
 * events. After a new connection the agent feature is initialized and the device is marked ready,
 * and agent state is refreshed on every pass. Any failure drops the connection in the error state,
 * and unloading drops it as well.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Threading.Tasks;
using Device.NetSapiens.Client;
using Device.NetSapiens.Client.DTO;
using Device.NetSapiens.Client.DTO.Json;
using Device.NetSapiens.Client.SocketDTO;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.Utils;
using CallDto = Device.NetSapiens.Client.DTO.Json.CallDto;
using ContactDto = Device.NetSapiens.Client.DTO.Json.ContactDto;
using ConfigDto = Device.NetSapiens.Client.DTO.Json.ConfigDto;
using DeviceDto = Device.NetSapiens.Client.DTO.Json.DeviceDto;
using SubscriberDto = Device.NetSapiens.Client.DTO.Json.SubscriberDto;

namespace Device.NetSapiens
{
    [DeviceDescription("NetSapiens",
        BrandingDescription = "NetSapiensPlatformNameString",
        Author = "Galnotec",
        DeviceType = DeviceType.NetSapiens)]
    public partial class NetSapiensDevice : DeviceBase, IDisposable
    {
        // Telephony
        private readonly NetSapiensTelephonyFeature _telephonyFeature;

        // Call History
        private readonly NetSapiensCallHistoryFeature _callHistoryFeature;

        // Peers
        private readonly NetSapiensPeerFeature _peerFeature;

        // Agents
        private readonly NetSapiensAgentFeature _agentFeature;

        /// <summary>
        /// Holds the live connection, or null when disconnected. Features read it under the reader
        /// lock, while creating and dropping the connection replace it through UpdateObject.
        /// </summary>
        private AsyncLocked<ConnectionObject> Connection { get; } = new AsyncLocked<ConnectionObject>();

        public NetSapiensDevice() : base(DeviceType.NetSapiens)
        {
            _telephonyFeature = new NetSapiensTelephonyFeature(this);
            _callHistoryFeature = new NetSapiensCallHistoryFeature(this);
            _peerFeature = new NetSapiensPeerFeature(this);
            _agentFeature = new NetSapiensAgentFeature(this);
        }

        /// <summary>
        /// Any feature type other than the four handled here returns null.
        /// </summary>
        public override IFeature GetFeature(FeatureType type)
        {
            switch (type)
            {
                case FeatureType.Telephony: return _telephonyFeature;
                case FeatureType.CallHistory: return _callHistoryFeature;
                case FeatureType.Peers: return _peerFeature;
                case FeatureType.Agents: return _agentFeature;
            }
            return null;
        }

        /// <summary>
        /// The agent feature is initialized only when a new connection was just built, and before
        /// the device reports ready; UpdateAgents runs on every pass. On any exception the
        /// connection is dropped with HookState.Error and the exception is rethrown, so the next
        /// pass finds no connection and builds one from scratch.
        /// </summary>
        protected override async Task KeepAliveProc(KeepAliveState arg)
        {
            // The initial state is the NetSapiensLoadInfo object that InnerLoad returns.
            var initialState = arg.InitialState.Cast<NetSapiensLoadInfo>();
            try
            {
                if (await CreateConnectionIfNeeded(initialState))
                {
                    await _agentFeature.Initialize();
                    ReadyState(true, HookState.Loaded);
                }

                await _agentFeature.UpdateAgents();
            }
            catch (Exception)
            {
                await DropConnection(HookState.Error);
                throw;
            }
        }

        /// <summary>
        /// The configured Host becomes BaseUrl. This assignment always replaces the default in
        /// NetSapiensLoadInfo, even when Host is null.
        /// </summary>
        protected override Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            return Task.FromResult<object>(new NetSapiensLoadInfo
            {
                DeviceId = cfg.Id,
                Username = cfg.Username,
                Password = cfg.Password,
                Domain = cfg.Domain,
                BaseUrl = cfg.Host
            });
        }

        protected override Task InnerUnload(bool reset)
        {
            return DropConnection();
        }

        /// <summary>
        /// The finally block reports the device as not ready even when disposing the old connection
        /// throws. Unloading uses the default Unloaded state, and the keep-alive failure path
        /// passes Error.
        /// </summary>
        private async Task DropConnection(HookState hookState = HookState.Unloaded)
        {
            try
            {
                await Connection.UpdateObject(o =>
                {
                    o?.Dispose();
                    return Task.FromResult<ConnectionObject>(null);
                });
            }
            finally
            {
                ReadyState(false, hookState);
            }
        }

        /// <summary>
        /// Returns true only when a new ConnectionObject was built. It returns false with the old
        /// object when that object's socket is connected and its token has not expired. When the
        /// socket is connected but the token has expired, the token is refreshed if a refresh token
        /// exists, and a new connection is built anyway.
        /// </summary>
        private Task<bool> CreateConnectionIfNeeded(NetSapiensLoadInfo state)
        {
            return Connection.UpdateObjectForResult(async old =>
            {
                var token = NetSapiensProvider.GetAccessToken(state.Username, state.BaseUrl);

                if (old != null && old.SocketClient.State == SocketClient.SocketState.Connected)
                {
                    // Reuse old connection
                    if (token.ExpiresAt > DateTime.UtcNow)
                    {
                        // Old tokens still valid
                        return new Tuple<bool, ConnectionObject>(false, old);
                    }

                    // Close out old connection and build a new one
                    if (!token.RefreshToken.IsNullOrEmpty())
                    {
                        token = await NetSapiensProvider.RefreshToken(state.Username, state.BaseUrl, token.RefreshToken);
                    }
                }

                // A token that is expired and has no refresh token is used unchanged.
                if (token.IsExpired && !token.RefreshToken.IsNullOrEmpty())
                {
                    token = await NetSapiensProvider.RefreshToken(state.Username, state.BaseUrl, token.RefreshToken);
                }

                var cfg = new RestClient.ClientStartupInfo
                {
                    BaseUri = state.BaseUrl,
                    AccessToken = token.Value,
                    Domain = state.Domain,
                    ExpiresInSeconds = token.ExpiresInSeconds
                };

                // Every HTTP request and response is written to the data log under the device type
                // name, as Tx and Rx.
                var restClient =
                    new RestClient(cfg, HttpClientFactory.Default.CreateHttpClient(handler => new HttpClientLoggingHandler2(
                        handler, rq => DataLogger.Log(DeviceType.ToString(), DataDirection.Tx, rq),
                        rp => DataLogger.Log(DeviceType.ToString(), DataDirection.Rx, rp))), true);

                // Socket events sent and received are logged as "event:" followed by a newline and
                // the event data.
                var socketClient = new SocketClient(state.BaseUrl,
                    (sevent, sdata) => DataLogger.Log(DeviceType.ToString(), DataDirection.Tx,
                        $"{sevent}:{Environment.NewLine}{sdata}"),
                    (revent, rdata) => DataLogger.Log(DeviceType.ToString(), DataDirection.Rx,
                        $"{revent}:{Environment.NewLine}{rdata}"));

                // On any failure the two new clients are disposed and the exception is rethrown.
                // That includes an empty subscriber array, where indexing [0] throws. The old
                // connection is not touched on this path.
                try
                {
                    //Retrieve Subscribers from NetSapiens using given username
                    var subscribers = await restClient.GetSubscriber(state.Username);

                    //The given subscriber
                    var subscriber = subscribers[0];

                    //Fetch user's devices using the subcriber's username
                    var devices = await restClient.GetDevices(subscriber.User, subscriber.Domain, null);

                    // The owner contacts must be set before the socket delivers events, because
                    // ProcessCall compares each call leg with OwnerContactInt.
                    UpdateOwner(subscriber);

                    // The handler is attached before connecting and subscribing, so call events
                    // from the first subscription reach the telephony feature.
                    socketClient.Call += (sender, args) => _telephonyFeature.ProcessCall(args.Call);

                    await socketClient.Connect();

                    // One query object serves both subscriptions. Its Filter is the subscriber's
                    // user, and only Type changes, from "call" to "presence".
                    var query = new SubscribeDto
                    {
                        Bearer = cfg.AccessToken,
                        Domain = cfg.Domain,
                        Filter = subscriber.User,
                        Type = "call",
                    };
                    await socketClient.Subscribe(query);

                    query.Type = "presence";
                    await socketClient.Subscribe(query);

                    // The previous connection is disposed only after the new one is fully set up.
                    old?.Dispose();
                    return new Tuple<bool, ConnectionObject>(true, new ConnectionObject
                    {
                        RestClient = restClient,
                        SocketClient = socketClient,
                        Subscriber = subscriber,
                        Info = state,
                        Devices = devices,
                    });
                }
                catch
                {
                    socketClient.Dispose();
                    restClient.Dispose();
                    throw;
                }
            });
        }

        /// <summary>
        /// The display name is the trimmed first and last name, so "Ann" with an empty last name
        /// gives "Ann". The external number is the caller-id number with the branding country code
        /// removed once and then re-added after "+". With code "+44", both "441234" and "1234"
        /// become "+441234".
        /// </summary>
        private void UpdateOwner(SubscriberDto subscriber)
        {
            var displayName = (subscriber.FirstName + " " + subscriber.LastName).Trim();

            // Owner Contacts
            string localCode = Branding.Current.TryGetStringOrDefault("GeneralDefaultCountryCodeString", "");
            localCode = localCode.StripPrefix("+", StringComparison.OrdinalIgnoreCase);

            string ownerAni = subscriber.CallidNmbr.ToSafeString();
            ownerAni = ownerAni.StripPrefix(localCode, StringComparison.OrdinalIgnoreCase);

            OwnerContactInt = CreateContact(new ContactInfo(subscriber.User.ToSafeString(), displayName));
            OwnerContactExt = CreateContact(new ContactInfo("+" + localCode + ownerAni, displayName));
        }

        /// <summary>
        /// Only the peer and telephony features are disposed here; the connection itself is
        /// released by DropConnection when the device unloads.
        /// </summary>
        public void Dispose()
        {
            _peerFeature?.Dispose();
            _telephonyFeature.Dispose();
        }


        /// <summary>
        /// Bundles the REST and socket clients with the subscriber they were built for. Dispose
        /// closes the socket client before the REST client and skips either one if it is null.
        /// </summary>
        private class ConnectionObject : IDisposable
        {
            //Clients
            public RestClient RestClient { get; set; }
            public SocketClient SocketClient { get; set; }

            //Subscriber is linked to the main client
            public SubscriberDto Subscriber { get; internal set; }

            /// <summary>
            /// The agent feature works only when the subscriber's scope equals "Call Center Agent",
            /// ignoring case; otherwise its Initialize and UpdateAgents return at once.
            /// </summary>
            public bool IsAcdEnabled => Subscriber.Scope.Equals("Call Center Agent", StringComparison.OrdinalIgnoreCase);
            public string User => Subscriber.User;
            public string Domain => Subscriber.Domain;

            public NetSapiensLoadInfo Info { get; set; }

            /// <summary>
            /// The subscriber's devices as returned by GetDevices. Readers go through
            /// ToEnumerableWithNullCheck because this may be null.
            /// </summary>
            public DeviceDto[] Devices { get; set; }

            public void Dispose()
            {
                SocketClient?.Dispose();
                RestClient?.Dispose();
            }
        }

        /// <summary>
        /// Carries the device configuration from InnerLoad to each keep-alive pass, where it is
        /// used to build the connection.
        /// </summary>
        private class NetSapiensLoadInfo
        {
            public string Password { get; set; }
            public string Username { get; set; }
            public string Domain { get; set; }
            public string DeviceId { get; set; }
            public string BaseUrl { get; set; } = "https://netsapiens.com";
        }
    }

    public partial class NetSapiensDevice
    {
        /// <summary>
        /// One leg of a socket call event. ProcessCall fills one Endpoint for the originating leg
        /// and one for the terminating leg.
        /// </summary>
        private class Endpoint
        {
            public string CallInfo { get; internal set; }
            public string CallId { get; internal set; }
            public string Domain { get; internal set; }
            public string FromUri { get; internal set; }
            public string FromUser { get; internal set; }
            public string FromName { get; internal set; }
            public string LogiUri { get; internal set; }
            public string ReqUser { get; internal set; }
            public string ToUri { get; internal set; }
            public string Uri { get; internal set; }
            public string User { get; internal set; }
            public string Aor { get; internal set; }
        }
    }
}
