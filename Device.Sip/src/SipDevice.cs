/*
 * Runs a SIP telephony device. InnerLoad resolves the registrar into an ordered proxy list and
 * stores the configuration. The keep-alive loop builds or rebuilds one shared SipClient, kept in
 * SipObject, and sends periodic keep-alives. Client events (register, invite progress, raw
 * signaling) are turned into CallHub updates and presence bundles. The nested features expose
 * telephony, audio, peer presence, network and video control to the host, and reach the client
 * only through SipObject. Any keep-alive failure or register failure unloads the client and marks
 * the device offline, so a later load step creates a fresh client against the next proxy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Device.Sip.Client;
using Device.Sip.Extensions;
using Heijden.Dns.Portable;
using PortSIP;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Platform;
using Extra = Device.Sip.Client.SipMessage.Extra;

namespace Device.Sip;

[DeviceDescription("SIP", Author = "Alex Example", DeviceType = Type)]
public partial class SipDevice : DeviceBase, IDisposable
{
    #region Constructors

    /// <summary>
    /// Each feature is created once and keeps a back-reference to this device. The telephony
    /// feature's constructor already subscribes to CallHub events at this point.
    /// </summary>
    public SipDevice() : base(Type)
    {
        _telephonyFeature = new SipTelephonyFeature(this);
        _audioFeature = new SipAudioFeature(this);
        _peerFeature = new SipPeerFeature(this);
        _videoFeature = new SipVideoControlFeature(this);
        _networkFeature = new SipNetworkFeature(this);
    }

    #endregion

    #region Properties

    /// <summary>
    /// The feature instances returned by GetFeature. They live as long as the device, across client
    /// rebuilds.
    /// </summary>
    private readonly SipTelephonyFeature _telephonyFeature;
    private readonly SipAudioFeature _audioFeature;
    private readonly SipVideoControlFeature _videoFeature;
    private readonly SipPeerFeature _peerFeature;
    private readonly SipNetworkFeature _networkFeature;

    /// <summary>
    /// User-Agent (or Server) header of the most recent register response. It is volatile because
    /// client event handlers write it from their own threads.
    /// </summary>
    private volatile string _userAgent;

    /// <summary>
    /// Set by InnerLoad. Event handlers and features read RemoveTelSuffix, BlfUser and PickupCode
    /// from it, so it is null until InnerLoad has run.
    /// </summary>
    private SipStartupInfo StartupInfo { get; set; }

    /// <summary>
    /// Branding flags are read once on first access and cached for the device's lifetime. The
    /// argument to ToSafe is the fallback used for that key. This one is passed to TransferBlind as
    /// the hold-before-REFER flag.
    /// </summary>
    private Lazy<bool> SendHoldBeforeRefer { get; } =
        new Lazy<bool>(() => Branding.Current.GetString("SipSendHoldBeforeReferBoolean").ToSafe(true));

    /// <summary>
    /// When false, every display name taken from SIP messages or presence is replaced with null
    /// before a contact is built.
    /// </summary>
    private Lazy<bool> PassNames { get; } = new Lazy<bool>(() => Branding.Current.GetString("SipPassNamesBoolean").ToSafe(true));

    /// <summary>
    /// Keep-alive period in milliseconds; zero or less disables keep-alive. The liveness limit is
    /// twice this value. With 15000, a keep-alive goes out every 15 s, and the client is declared
    /// dead once more than 30 s pass without a packet.
    /// </summary>
    private Lazy<int> KeepAliveInterval { get; } =
        new Lazy<int>(() => Branding.Current.GetString("SipKeepAliveIntervalMsInteger").ToSafe(0));

    /// <summary>
    /// When true, TransferBlind uses the base class implementation instead of a direct SIP
    /// transfer.
    /// </summary>
    private Lazy<bool> UseManagedBlindTransferBoolean { get; } =
        new Lazy<bool>(() => Branding.Current.GetString("SipUseManagedBlindTransferBoolean").ToSafe(false));

    /// <summary>
    /// When true, an incoming call whose Call-Info carries answer-after=0 is answered
    /// automatically.
    /// </summary>
    private Lazy<bool> ObeyAnswerAfter { get; } =
        new Lazy<bool>(() => Branding.Current.GetString("SipObeyAnswerAfterBoolean").ToSafe(false));

    /// <summary>
    /// Controls whether the ringback tone is actually played while any call is Offered.
    /// </summary>
    private Lazy<bool> PlayRingbackBoolean { get; } =
        new Lazy<bool>(() => Branding.Current.GetString("SipPlayRingbackBoolean").ToSafe(true));

    /// <summary>
    /// Controls whether the ring tone is played while any call is Ringing.
    /// </summary>
    private Lazy<bool> PlayRingingBoolean { get; } =
        new Lazy<bool>(() => Branding.Current.GetString("SipPlayRingingBoolean").ToSafe(true));
    
    /// <summary>
    /// When true, a P-Asserted-Identity contact replaces the To/callee identity in answered,
    /// ringing and session-progress handlers.
    /// </summary>
    private Lazy<bool> PreferAssertedIdentityBoolean { get; } =
        new Lazy<bool>(() => Branding.Current.GetString("SipPreferAssertedIdentityBoolean").ToSafe(true));
    
    /// <summary>
    /// Holds the single current client, or null when unloaded. UpdateObject and
    /// UpdateObjectForResult replace it. ReaderLock and ReaderLockForResult hand the current
    /// instance to a callback.
    /// </summary>
    private AsyncLocked<SipClient> SipObject { get; } = new AsyncLocked<SipClient>();

    /// <summary>
    /// Set at runtime by the network feature. It takes precedence over the startup network info,
    /// and a change in its interface address forces a client rebuild.
    /// </summary>
    private volatile NetworkInfo _dynamicNetworkInfo;

    /// <summary>
    /// Set at runtime by the audio feature. It takes precedence over the startup audio info when a
    /// client is built and when the ringer device is chosen.
    /// </summary>
    private volatile AudioInfo _dynamicAudioInfo;

    /// <summary>
    /// Source address passed to the client when no explicit interface is configured.
    /// </summary>
    private const string AutoDetectIp = "0.0.0.0";

    /// <summary>
    /// An incoming call whose caller display name, upper-cased, starts with this text is treated as
    /// click-to-dial.
    /// </summary>
    private const string ClickToDial = "CLICKTODIAL";
    /// <summary>
    /// Searched case-insensitively inside the Call-Info header of an incoming INVITE.
    /// </summary>
    private const string AnswerAfter = "answer-after=0";
    /// <summary>
    /// Milliseconds a failed call stays in CallHub, in Idle state with the CallFailed sound, before
    /// it is removed.
    /// </summary>
    public const int BusyWaitTimeout = 4000;

    /// <summary>
    /// A transport type missing from this map is loaded as UDP by GetValueOrDefault.
    /// </summary>
    private static readonly Dictionary<SipTransportType, TRANSPORT_TYPE> TransportMap = new Dictionary<SipTransportType, TRANSPORT_TYPE>()
    {
        { SipTransportType.Udp, TRANSPORT_TYPE.TRANSPORT_UDP },
        { SipTransportType.Tcp, TRANSPORT_TYPE.TRANSPORT_TCP },
        { SipTransportType.Tls, TRANSPORT_TYPE.TRANSPORT_TLS },
    };

    #endregion

    #region Methods

    /// <summary>
    /// The reset flag is ignored; every unload tears down the client the same way.
    /// </summary>
    protected override Task InnerUnload(bool reset) => UnloadEverything();

    /// <summary>
    /// Any feature type not listed here returns null.
    /// </summary>
    public override IFeature GetFeature(FeatureType type)
    {
        switch (type)
        {
            case FeatureType.Telephony:
                return _telephonyFeature;
            case FeatureType.Audio:
                return _audioFeature;
            case FeatureType.Peer:
                return _peerFeature;
            case FeatureType.VideoControl:
                return _videoFeature;
            case FeatureType.Network: 
                return _networkFeature; 
        }

        return null;
    }

    /// <summary>
    /// Each iteration builds the owner contacts on the first pass only, then makes sure a client
    /// exists, rebuilding it if needed. When the device is ready and keep-alive is enabled, it
    /// checks liveness and sends a keep-alive. Any exception from these steps marks the device
    /// offline, unloads the client and is rethrown. When keep-alive is disabled, the load step
    /// still runs once before TerminateKeepAliveException is thrown.
    /// </summary>
    protected override async Task KeepAliveProc(KeepAliveState arg)
    {
        var info = (SipStartupInfo)arg.InitialState;
        var isKeepAliveEnabled = KeepAliveInterval.Value > 0;

        if (isKeepAliveEnabled)
        {
            // The delay is only overridden when keep-alive is enabled; otherwise the base default
            // stays.
            arg.NextIterationDelay = KeepAliveInterval.Value;
        }

        try
        {
            if (arg.IsFirstTime) UpdateOwnerContact(info);

            await LoadEverythingIfNeeded(info);

            // Liveness is only checked after registration succeeded, because ReadyState(true, ...)
            // is set only by OnRegisterSuccess.
            if (IsReady & isKeepAliveEnabled)
                await SipObject.ReaderLock(client =>
                {
                    if (client is null)
                        return Task.CompletedTask;

                    // DateTime.MinValue means no packet has arrived yet, so a fresh client is
                    // never declared dead. With an interval of 10000 and a last packet 25 s ago,
                    // 25000 > 20000 and the iteration fails.
                    if (client.LastPacketTime != DateTime.MinValue && (DateTime.UtcNow - client.LastPacketTime).TotalMilliseconds > 2 * KeepAliveInterval.Value)
                    {
                        throw new Exception("SIP is not alive");
                    }

                    client.SendKeepAlive();

                    return Task.CompletedTask;
                });
        }
        catch
        {
            // The device is marked offline before teardown, so no user sees a ready device without
            // a client. The rethrow lets the base loop see the failure.
            ReadyState(false, HookState.Offline);
            await UnloadEverything();
            throw;
        }

        if (!isKeepAliveEnabled)
            throw new TerminateKeepAliveException(@"Keep alive is turned off for SIP device");
    }

    /// <summary>
    /// Resolves the configuration, which may run a DNS SRV query, and keeps it in StartupInfo for
    /// the event handlers before returning it.
    /// </summary>
    protected override async Task<object> InnerLoad(DeviceLoadInfo cfg)
    {
        Logger.Debug($"cfg: {cfg}");

        var info = await SipStartupInfo.Load(cfg);
        StartupInfo = info;

        Logger.Debug(@"Loaded configuration: " + info.PrintProperties());

        return info;
    }

    /// <summary>
    /// Detaches every handler before unloading, so late events from the old client no longer reach
    /// the device. Exceptions during teardown are swallowed, and the stored client becomes null in
    /// every case.
    /// </summary>
    private Task UnloadEverything()
    {
        Logger.Trace();

        return SipObject.UpdateObject(client =>
        {
            try
            {
                if (client == null)
                    return Task.FromResult<SipClient>(null);

                client.RegisterSuccess -= OnRegisterSuccess;
                client.RegisterFailure -= OnRegisterFailure;

                client.InviteIncoming -= OnInviteIncoming;
                client.InviteTrying -= OnInviteTrying;
                client.InviteSessionProgress -= OnInviteSessionProgress;
                client.InviteRinging -= OnInviteRinging;
                client.InviteAnswered -= OnInviteAnswered;
                client.InviteFailure -= OnInviteFailure;
                client.InviteUpdated -= OnInviteUpdated;
                client.InviteConnected -= OnInviteConnected;
                client.InviteClosed -= OnInviteClosed;

                client.ReceivedSignaling -= OnReceivedSignaling;
                client.SendingSignaling -= OnSendingSignaling;

                client.Unload();
            }
            catch
            {
                // ignored
            }

            return Task.FromResult<SipClient>(null);
        });
    }

    /// <summary>
    /// Builds two owner contacts from the configuration. The internal one carries the internal
    /// number plus email and department. The external one carries only the external number and the
    /// display name.
    /// </summary>
    private void UpdateOwnerContact(SipStartupInfo cfg)
    {
        OwnerContactInt = CreateContact(new ContactInfo
        {
            Tel = cfg.InternalTel,
            DisplayName = cfg.DisplayName,
            InternalInfo = new ContactInfo.InternalContactInfo
            {
                Email = cfg.Info.Email,
                Department = cfg.Info.Department,
            }
        });

        OwnerContactExt = CreateContact(new ContactInfo(cfg.ExternalTel, cfg.DisplayName));
    }

    /// <summary>
    /// Returns true when it created a new client. An existing client is kept and false is returned
    /// when there is no dynamic network info or its address still matches. Otherwise the old client
    /// is unloaded and replaced. With no client at all, a new one is always built.
    /// </summary>
    private Task<bool> LoadEverythingIfNeeded(SipStartupInfo info)
    {
        return SipObject.UpdateObjectForResult(client =>
        {
            var d = false;

            if (client != null)
            {
                // For example, if the network feature now reports an interface address different
                // from the one the client was started with, the client is rebuilt so it binds to
                // the new address.
                if (_dynamicNetworkInfo is not null && _dynamicNetworkInfo.GetIpAddressFromInterface() != client.SourceIp)
                {
                    client.Unload();
                    d = true;
                }
                else
                {
                    return Task.FromResult(new Tuple<bool, SipClient>(false, client));
                }
            }

            // Dynamic network info wins over startup info. With neither, or with auto-detect, the
            // client binds to 0.0.0.0.
            var net = _dynamicNetworkInfo ?? info.NetworkInfo;
            var ip = AutoDetectIp;

            if (net is not null && !net.IsAutoDetect)
            {
                ip = net.GetIpAddressFromInterface();
            }

            // Handlers are attached before Load is called, so events raised from Load onward reach
            // the device.
            client = new SipClient(Branding.Current.GetString("SipLicenseKeyString"));
            client.RegisterSuccess += OnRegisterSuccess;
            client.RegisterFailure += OnRegisterFailure;
            client.InviteIncoming += OnInviteIncoming;
            client.InviteTrying += OnInviteTrying;
            client.InviteSessionProgress += OnInviteSessionProgress;
            client.InviteRinging += OnInviteRinging;
            client.InviteAnswered += OnInviteAnswered;
            client.InviteFailure += OnInviteFailure;
            client.InviteUpdated += OnInviteUpdated;
            client.InviteConnected += OnInviteConnected;
            client.InviteClosed += OnInviteClosed;

            client.ReceivedSignaling += OnReceivedSignaling;
            client.SendingSignaling += OnSendingSignaling;

            // Every rebuild takes the next proxy in SRV order, wrapping around. With proxies A and
            // B, successive builds use A, B, A.
            var proxyTuple = info.GetNextProxy();

            client.Load(new SipClientLoadInfo
            {
                Password = info.Password,
                Domain = info.Domain,
                DisplayName = info.DisplayName,
                ProxyPort = proxyTuple.Item2,
                Proxy = proxyTuple.Item1,
                SourceIp = ip,
                Username = info.Username,
                Ext = info.Extension,
                BlfUser = info.BlfUser,
                TransportType = TransportMap.GetValueOrDefault(info.TransportType, TRANSPORT_TYPE.TRANSPORT_UDP)
            });

            // Audio is applied whenever a dynamic setting exists or the startup info has one. The
            // dynamic setting wins when both are present.
            if (_dynamicAudioInfo is not null || info.AudioInfo is not null)
            {
                client.SetupAudio(_dynamicAudioInfo ?? info.AudioInfo);
            }

            // The flag tells the caller a new client was created; the client is stored as the new
            // current object.
            return Task.FromResult(new Tuple<bool, SipClient>(true, client));
        });
    }

    /// <summary>
    /// Takes the user part of a SIP URI and drops a leading "sip:" in any case. For example,
    /// "sip:1234@host" gives "1234". The exact lowercase "anonymous" becomes an empty string. With
    /// digitsOnly set, the result is passed through DigitsOnly(true).
    /// </summary>
    private static string GetTel(string tel, bool digitsOnly)
    {
        var result = tel.Split('@')[0].StripPrefix("sip:", StringComparison.OrdinalIgnoreCase);

        if ("anonymous" == result)
        {
            result = "";
        }

        return digitsOnly ? result.DigitsOnly(true) : result;
    }

    /// <summary>
    /// Only the telephony and peer features are disposed here; the telephony one stops any playing
    /// sound. The SIP client itself is released through InnerUnload.
    /// </summary>
    public void Dispose()
    {
        _telephonyFeature?.Dispose();
        _peerFeature?.Dispose();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Every outgoing message is logged. Outgoing SUBSCRIBE requests are also handed to the peer
    /// feature.
    /// </summary>
    private void OnSendingSignaling(object o, Client.EventArgs.SignalingEventArgs e)
    {
        DataLogger.Log(DeviceType.ToString(), DataDirection.Out, e.Signaling);

        if (e.Signaling.StartsWith("SUBSCRIBE", StringComparison.OrdinalIgnoreCase))
        {
            _peerFeature.ProcessSubscribe(new SipMessage(e.Signaling));
        }
    }

    /// <summary>
    /// Every incoming message is logged. Incoming NOTIFY requests are parsed and passed on as
    /// presence updates.
    /// </summary>
    private void OnReceivedSignaling(object o, Client.EventArgs.SignalingEventArgs e)
    {
        DataLogger.Log(DeviceType.ToString(), DataDirection.In, e.Signaling);

        if (e.Signaling.StartsWith("NOTIFY", StringComparison.OrdinalIgnoreCase))
        {
            _peerFeature.ProcessNotify(new SipMessage(e.Signaling));
        }
    }
    
    /// <summary>
    /// The client's session id is the call's HostId throughout this class.
    /// </summary>
    private void OnInviteClosed(object o, Client.EventArgs.InviteClosedEventArgs e)
    {
        _telephonyFeature.CallHub.RemoveCallByHostId(e.SessionId.ToString(), true);
    }

    private void OnInviteConnected(object o, Client.EventArgs.InviteConnectedEventArgs e)
    {
        _telephonyFeature.CallHub.UpdateCall(new CallUpdateInfo(e.SessionId.ToString(), CallState.Connected), true);
    }

    /// <summary>
    /// The call first shows as Idle with the failure sound, and is removed after BusyWaitTimeout on
    /// a background task. The handler itself returns at once.
    /// </summary>
    private void OnInviteFailure(object o, Client.EventArgs.InviteFailureEventArgs e)
    {
        var sid = e.SessionId.ToString();

        _telephonyFeature.CallHub.UpdateCall(new CallUpdateInfo(sid, CallState.Idle)
        {
            IsCallerOwner = true,
            Sound = Sounds.CallFailed,
        }, true);
        
        Task.Run(async () =>
        {
            await Task.Delay(BusyWaitTimeout);
            _telephonyFeature.CallHub.RemoveCallByHostId(e.SessionId.ToString(), true);
        });
    }

    /// <summary>
    /// The callee number and, if names are passed, its display name are the defaults. When asserted
    /// identity is preferred and present, its address and name replace both. The number is then
    /// normalised by GetTel.
    /// </summary>
    private void OnInviteAnswered(object o, Client.EventArgs.InviteEventArgs e)
    {
        var tel = e.Callee;
        string displayName = null;
        
        if (PassNames.Value)
        {
            displayName = e.CalleeDisplayName;    
        }

        var identity = e.SipMessage.AssertedIdentityContact;

        if (PreferAssertedIdentityBoolean.Value && identity != null)
        {
            tel = identity.Address;
            displayName = identity.Name;
        }

        _telephonyFeature.CallHub.UpdateCall(new CallUpdateInfo(e.SessionId.ToString(), CallState.Connected)
        {
            IsCallerOwner = true,

            Called = CreateContact(new ContactInfo(
                GetTel(tel, StartupInfo.RemoveTelSuffix),
                displayName
            )),
        }, true);
    }

    /// <summary>
    /// Uses the To contact unless a preferred asserted identity replaces it. The asserted
    /// identity's name is used whenever its address equals the chosen address. Ringing events are
    /// ignored while the call is HoldPending. Otherwise the call becomes an outbound Offered call
    /// with the ringback sound.
    /// </summary>
    private void OnInviteRinging(object o, Client.EventArgs.InviteRingingEventArgs e)
    {
        var called = e.SipMessage.ToContact;
        var displayName = called.Name;
        
        var identity = e.SipMessage.AssertedIdentityContact;
        
        if (PreferAssertedIdentityBoolean.Value && identity != null)
        {
            called = identity;
        }
        
        if (identity != null && identity.Address == called.Address)
        {
            displayName = identity.Name;
        }
        
        var call = _telephonyFeature.CallHub.GetCallById(e.SessionId.ToString());

        if (call is not null && call.CallState == CallState.HoldPending)
        {
            //игнорируем анснуть во время холда
            return;
        }

        if (!PassNames.Value)
        {
            displayName = null;
        }

        _telephonyFeature.CallHub.UpdateCall(new CallUpdateInfo(e.SessionId.ToString(), CallState.Offered)
        {
            IsCallerOwner = true,
            Called = CreateContact(new ContactInfo(GetTel(called.Address, StartupInfo.RemoveTelSuffix), displayName)),
            Direction = CallDirection.Outbound,
            Sound = Sounds.Ringback,
        }, true);
    }

    /// <summary>
    /// Same identity selection as OnInviteRinging, but with no hold check, no direction and no
    /// sound. The call is set to Offered with the resolved callee.
    /// </summary>
    private void OnInviteSessionProgress(object o, Client.EventArgs.InviteEventArgs e)
    {
        //сдвиг для броадсофта который не может в номера верного
        var caller = e.SipMessage.FromContact;
        var called = e.SipMessage.ToContact;
        
        var identity = e.SipMessage.AssertedIdentityContact;
        
        if (PreferAssertedIdentityBoolean.Value && identity != null)
        {
            called = identity;
        }
        
        var callerDisplayName = caller.Name;
        var calledDisplayName = called.Name;

        if (identity != null && identity.Address == called.Address)
        {
            calledDisplayName = identity.Name;    
        }

        if (!PassNames.Value)
        {
            calledDisplayName = null;
        }

        _telephonyFeature.CallHub.UpdateCall(new CallUpdateInfo(e.SessionId.ToString(), CallState.Offered)
        {
            IsCallerOwner = true,
            Called = CreateContact(new ContactInfo(
                GetTel(called.Address, StartupInfo.RemoveTelSuffix),
                calledDisplayName)
            ),
        }, true);
    }

    /// <summary>
    /// Moves the call to outbound Initiated, except while it is HoldPending.
    /// </summary>
    private void OnInviteTrying(object sender, Client.EventArgs.InviteTryingEventArgs e)
    {
        var call = _telephonyFeature.CallHub.GetCallById(e.SessionId.ToString());

        if (call is not null && call.CallState == CallState.HoldPending)
        {
            //игнорируем анснуть во время холда
            return;
        }

        _telephonyFeature.CallHub.UpdateCall(new CallUpdateInfo(e.SessionId.ToString(), CallState.Initiated)
        {
            IsCallerOwner = true,
            Direction = CallDirection.Outbound
        }, true);
    }

    /// <summary>
    /// A normal incoming call becomes Ringing with the caller as its contact. A click-to-dial call
    /// becomes Alerting and shows the callee instead. The ring sound turns into call-waiting when
    /// another call is already connected.
    /// </summary>
    private void OnInviteIncoming(object sender, Client.EventArgs.InviteEventArgs e)
    {
        var tel = GetTel(e.Caller, StartupInfo.RemoveTelSuffix);
        var displayName = e.CallerDisplayName;
        var state = CallState.Ringing;

        // For example, a caller display name of "ClickToDial 100" upper-cases to "CLICKTODIAL 100"
        // and matches.
        var isClickToDial = e.CallerDisplayName.ToUpper().StartsWith(ClickToDial);

        if (isClickToDial)
        {
            tel = GetTel(e.Callee, StartupInfo.RemoveTelSuffix);
            displayName = e.CalleeDisplayName;
            state = CallState.Alerting;
        }

        var sid = e.SessionId.ToString();

        // The HostId check keeps this same call from counting as the connected one.
        var hasConnectedCall = _telephonyFeature.Calls.Any(f => f.HostId != sid && f.CallState == CallState.Connected);

        if (!PassNames.Value)
        {
            displayName = null;
        }

        var call = _telephonyFeature.CallHub.UpdateCall(new CallUpdateInfo(sid, state)
        {
            Caller = CreateContact(new ContactInfo(tel, displayName)),
            IsCalledOwner = true,
            Direction = CallDirection.Inbound,
            Sound = hasConnectedCall ? Sounds.CallWaiting : Sounds.Ring,
        }, true);

        // A Call-Info of "<sip:x>;answer-after=0" matches and the call is answered after 250 ms.
        // Any other delay value, such as answer-after=5, does not match.
        if (ObeyAnswerAfter.Value && e.SipMessage.CallInfo != null && 
            e.SipMessage.CallInfo.IndexOf(AnswerAfter, StringComparison.OrdinalIgnoreCase) >= 0)
        {
            Task.Run(async () =>
            {
                await Task.Delay(250);
                await _telephonyFeature.Answer(call);
            });
        }
    }

    /// <summary>
    /// Teardown runs on a background task. A later LoadEverythingIfNeeded call then finds no client
    /// and builds a fresh one against the next proxy.
    /// </summary>
    private void OnRegisterFailure(object sender, Client.EventArgs.RegisterEventArgs e)
    {
        HandleRegisterMessage(e.SipMessage);

        Task.Run(async () =>
        {
            await UnloadEverything();
            ReadyState(false, HookState.Offline);
        });
    }

    /// <summary>
    /// A successful registration is what makes the device ready; KeepAliveProc only checks liveness
    /// after it.
    /// </summary>
    private void OnRegisterSuccess(object sender, Client.EventArgs.RegisterEventArgs e)
    {
        HandleRegisterMessage(e.SipMessage);
        ReadyState(true, HookState.OnHook);
    }

    /// <summary>
    /// Prefers User-Agent and falls back to the Server header when User-Agent is null.
    /// </summary>
    private void HandleRegisterMessage(SipMessage sm)
    {
        _userAgent = sm.UserAgent ?? sm.Server;
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// Wraps the host-supplied load info together with the resolved proxy list. It can only be
    /// created through Load.
    /// </summary>
    private class SipStartupInfo
    {
        #region Ctor

        private SipStartupInfo(DeviceLoadInfo info, Tuple<string, int>[] proxies)
        {
            Info = info;
            Proxies = proxies;
        }

        public static async Task<SipStartupInfo> Load(DeviceLoadInfo info)
        {
            var dnsServerString = Branding.Current.GetString("GeneralDnsServerString");

            var dnsClient = !dnsServerString.IsNullOrEmpty() ? 
                new Resolver(dnsServerString, 53) :
                new Resolver();
            
            var uri = new Uri("http://" + info.Host);
            var host = uri.Host;
            var port = !uri.IsDefaultPort ? uri.Port : info.Port.GetValueOrDefault(5060);

            var transport = info.CustomData?.GetValueOrDefault("SipTransportType", null).ToSafeEnum(SipTransportType.Udp) ?? SipTransportType.Udp;
            // The SRV name depends on transport. TLS queries "_sips._tcp.<host>", TCP queries
            // "_sip._tcp.<host>", and everything else queries "_sip._udp.<host>".
            var service = transport == SipTransportType.Tls ? "_sips._tcp." :
                transport == SipTransportType.Tcp ? "_sip._tcp." : "_sip._udp.";

            var response = await dnsClient.Query(service + host, Heijden.DNS.QType.SRV, Heijden.DNS.QClass.IN);

            var proxies = new List<Tuple<string, int>>();

            // SRV targets are sorted by ascending priority, then ascending weight, and each
            // record's own port replaces the configured port. On a DNS error or an empty answer,
            // the single configured host and port are used instead.
            if (string.IsNullOrEmpty(response.Error) && response.RecordsSRV.Any())
            {
                var srvs = response.RecordsSRV;
                proxies.AddRange(srvs.OrderBy(it => it.PRIORITY).ThenBy(it => it.WEIGHT)
                    .Select(s => new Tuple<string, int>(s.TARGET, s.PORT)));
            }
            else
            {
                proxies.Add(new Tuple<string, int>(host, port));
            }

            // The load info object itself is modified, so the domain defaults to the registrar
            // host.
            if (info.Domain is null) info.Domain = host;

            // The pickup code comes from branding, not from the device configuration.
            return new SipStartupInfo(info, proxies.ToArray()) { PickupCode = Branding.Current.GetString("SipPickupCodeString") };
        }

        #endregion

        #region Properties

        public string Username => Info.Username;
        public string InternalTel => Info.InternalTel;
        public string ExternalTel => Info.ExternalTel;
        public string DisplayName => Info.OwnerName;
        public string Extension => Info.Extension;
        internal string Password => Info.Password;
        public string Domain => Info.Domain;

        /// <summary>
        /// Never empty: Load adds either at least one SRV record or the fallback host.
        /// </summary>
        public Tuple<string, int>[] Proxies { get; }

        private int _proxyIndex;

        /// <summary>
        /// Round-robin over Proxies. With three entries, calls return indexes 0, 1, 2, 0 and so on.
        /// The reset check runs before the read, so the index can never go out of range.
        /// </summary>
        public Tuple<string, int> GetNextProxy()
        {
            if (_proxyIndex >= Proxies.Length)
            {
                _proxyIndex = 0;
            }

            var result = Proxies[_proxyIndex];
            _proxyIndex++;

            return result;
        }

        /// <summary>
        /// Read again from CustomData on each access, with the same UDP fallback Load uses.
        /// </summary>
        public SipTransportType TransportType =>
            Info.CustomData?.GetValueOrDefault("SipTransportType", null).ToSafeEnum(SipTransportType.Udp) ?? SipTransportType.Udp;

        /// <summary>
        /// When set, InnerMonitorPeer sends no per-peer SUBSCRIBE.
        /// </summary>
        public string BlfUser => Info.CustomData?.GetValueOrDefault("BlfUser");

        /// <summary>
        /// Passed to GetTel as digitsOnly for caller and callee numbers.
        /// </summary>
        public bool RemoveTelSuffix => Info.CustomData?.GetValueOrDefault("RemoveTelSuffix", null).ToSafe(false) ?? false;

        public AudioInfo AudioInfo => Info.AudioInfo;

        public NetworkInfo NetworkInfo => Info.NetworkInfo;

        public string PickupCode { get; set; }

        public DeviceLoadInfo Info { get; }

        #endregion
    }

    /// <summary>
    /// Only a non-null, non-auto-detect setting is stored. Null or auto-detect input leaves the
    /// previous dynamic value in place. The change takes effect at the next LoadEverythingIfNeeded,
    /// which compares interface addresses.
    /// </summary>
    private class SipNetworkFeature : Feature<SipDevice>, INetworkFeature
    {
        public SipNetworkFeature(SipDevice device) : base(device)
        {
        }

        public void Setup(NetworkInfo info)
        {
            // For a null info, !info?.IsAutoDetect is null, and ?? false turns that into false.
            if (!info?.IsAutoDetect ?? false)
            {
                Device._dynamicNetworkInfo = info;   
            }
        }
    }
    
    /// <summary>
    /// Presence comes from two paths. Per-peer subscriptions deliver dialog-info bodies handled
    /// through _monitors and _versions. Dialog-info carried in message extras fills _peers, which
    /// backs FetchPeers and FetchPeerById.
    /// </summary>
    private class SipPeerFeature : PeerFeature<SipDevice>
    {
        #region PeerState

        /// <summary>
        /// The peer built from an extras dialog-info message, plus the last presence bundle seen
        /// for it.
        /// </summary>
        private class PeerState
        {
            #region Properties

            public Peer Peer { get; set; }
            public Bundle State { get; set; }

            #endregion
        }

        #endregion

        /// <summary>
        /// _peers is keyed by local extension and is filled only by ProcessBroadsoftDialogInfo.
        /// _monitors maps a user part, such as "201" for "201@host", to the full monitored peer id.
        /// Both are case-insensitive.
        /// </summary>
        private readonly ConcurrentDictionary<string, PeerState> _peers = new ConcurrentDictionary<string, PeerState>(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, string> _monitors = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Last accepted dialog-info version per user part. It is reset to 0 on each new
        /// subscription.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _versions = new ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public SipPeerFeature(SipDevice parent) : base(parent)
        {

        }

        /// <summary>
        /// Seeds a newly monitored peer with the last cached bundle, so it shows its known state
        /// before the next NOTIFY.
        /// </summary>
        protected override MonitoredPeer CreateMonitoredPeer(Peer peer)
        {
            var result = base.CreateMonitoredPeer(peer);
            var state = _peers.GetValueOrDefault(peer.Id);

            if (state?.State is not null)
            {
                result.Info.UpdateFrom(state.State);
            }

            return result;
        }

        /// <summary>
        /// Reports Detached when there is no client. Without a BlfUser, each peer gets its own
        /// SUBSCRIBE and its mapping and version are reset. With a BlfUser, no subscription is sent
        /// and the result is still Valid.
        /// </summary>
        protected override Task<MonitorResult> InnerMonitorPeer(Peer peer)
        {
            return Device.SipObject.ReaderLockForResult(client =>
            {
                if (client == null)
                    return Task.FromResult(MonitorResult.Detached);

                if (Device.StartupInfo.BlfUser.IsNullOrEmpty())
                {
                    var user = peer.Id.SplitLeft("@");
                    _versions[user] = 0;
                    _monitors[user] = peer.Id;
                    client.Subscribe(peer.Id);
                }

                return Task.FromResult(MonitorResult.Valid);
            });
        }

        private string tempGlobalSubscribeId = "";
        
        /// <summary>
        /// Keeps the Call-ID of the latest outgoing SUBSCRIBE.
        /// </summary>
        public void ProcessSubscribe(SipMessage sipMessage)
        {
            string callId = sipMessage.Headers["Call-ID"];
            tempGlobalSubscribeId = callId;
        }

        /// <summary>
        /// Message-summary bodies starting with "Messages-Waiting:" are dropped. A body that
        /// deserializes as dialog-info goes to ProcessDialogInfo. Otherwise any dialog-info found
        /// in the message extras goes to the extras path.
        /// </summary>
        public void ProcessNotify(SipMessage sipMessage)
        {
            var presence = sipMessage.Body;
            
            if (presence.StartsWith("Messages-Waiting:"))
            {
                return;
            }

            if(presence.TryDeserialize<Client.Extras.dialoginfo>(out var info))
            {
                var callId = sipMessage.Headers["Call-ID"];
            
                ProcessDialogInfo(info);
            }
            else
            {
                foreach (var info1 in sipMessage.Extras.Select(s => s.Content).OfType<Client.Extras.dialoginfo>())
                {
                    ProcessBroadsoftDialogInfo(info1);
                }
            }
        }

        /// <summary>
        /// Maps the entity to a monitored peer, drops older versions, and turns the dialog state
        /// and remote identity into a HookState and OtherParty bundle. NOTIFYs for entities not in
        /// _monitors are ignored.
        /// </summary>
        private void ProcessDialogInfo(Client.Extras.dialoginfo info)
        {
            if (info == null)
            {
                return;
            }

            var entity = info.entity;
            // For example, "sip:201@host" becomes "201", the key used in _monitors and _versions.
            entity = entity.StripPrefix("sip:", StringComparison.OrdinalIgnoreCase).SplitLeft("@");

            if (!_monitors.TryGetValue(entity, out var monId))
            {
                return;
            }

            // Versions are compared per user. After version 5, a version 4 is dropped, while 5 or
            // 6 passes and is stored.
            var last = _versions.GetValueOrDefault(entity, 0);

            // Only versions below the stored one are dropped. Equal versions pass, and the new
            // version is stored.
            if (info.version < last)
            {
                //сообщение старой версии
                return;
            }

            _versions[entity] = info.version;
            var peer = GetMonitoredPeerById(monId);

            if (peer == null)
            {
                return;
            }

            // A dialog-info with no dialog element means the peer is idle.
            if (info.dialog == null)
            {
                var bundle = new Bundle(new Dictionary<string, object>()
                {
                    { "HookState", HookState.OnHook },
                    { "OtherParty", null }
                });

                peer.Info.UpdateFrom(bundle);
                return;
            }

            // "recipient" marks the peer as the called side.
            var isInbox = info.dialog.direction?.ToLower().Equals("recipient") ?? false;

            HookState state;

            // trying maps to Ringing and terminated to OnHook. proceeding or early map to Ringing
            // for the called side and Busy for the calling side. confirmed maps to Busy, and
            // anything else to Unknown.
            switch (info.dialog.state.ToLower())
            {
                case "trying":
                    state = HookState.Ringing;
                    break;
                case "terminated":
                    state = HookState.OnHook;
                    break;
                case "proceeding" or "early":
                    state = isInbox ? HookState.Ringing : HookState.Busy;
                    break;
                case "confirmed":
                    state = HookState.Busy;
                    break;
                default:
                    state = HookState.Unknown;
                    break;
            }

            //-- DND
            Contact caller = null;

            if (info.dialog.remote != null)
            {
                var tel = info.dialog.remote.identity?.Value?.Split('@')[0].StripPrefix("sip:",
                    StringComparison.OrdinalIgnoreCase);
                var displayName = info.dialog.remote.identity?.display;

                // A remote display name of exactly "Do Not Disturb" overrides the dialog state
                // with DND and leaves OtherParty null.
                if (displayName == "Do Not Disturb")
                {
                    state = HookState.DND;
                }
                else
                {
                    if (!Device.PassNames.Value)
                    {
                        displayName = null;
                    }
                    
                    caller = Device.CreateContact(new ContactInfo(tel, displayName));
                }
            }

            var bundle1 = new Bundle(new Dictionary<string, object>()
            {
                { "HookState", state },
                { "OtherParty", caller }
            });

            peer.Info.UpdateFrom(bundle1);
        }

        /// <summary>
        /// Reads the extension and name from the first local identity, and DDI plus ext from the
        /// second. For example, "tel:5550100;ext=201" gives sDdi "5550100" and sExt2 "201". The
        /// message must carry at least two local identities.
        /// </summary>
        private void ProcessBroadsoftDialogInfo(Client.Extras.dialoginfo info)
        {
            var sExt = info.dialog.local[0].Value.StripPrefix("sip:", StringComparison.OrdinalIgnoreCase);
            var name = info.dialog.local[0].display;

            var bits = info.dialog.local[1].Value.Split(';');

            var sDdi = bits[0].StripPrefix("tel:", StringComparison.OrdinalIgnoreCase);
            var sExt2 = bits.Optional(1)?.StripPrefix("ext=", StringComparison.OrdinalIgnoreCase);

            var isInbox = info.dialog.direction?.ToLower().Equals("recipient") ?? false;

            HookState state;

            // This mapping has no trying or early case, so those states become Unknown here.
            switch (info.dialog.state.ToLower())
            {
                case "terminated":
                    state = HookState.OnHook;
                    break;
                case "proceeding":
                    state = isInbox ? HookState.Ringing : HookState.Busy;
                    break;
                case "confirmed":
                    state = HookState.Busy;
                    break;
                default:
                    state = HookState.Unknown;
                    break;
            }

            Contact caller = null;

            if (info.dialog.remote != null)
            {
                var tel = info.dialog.remote.identity?.Value?.Split('@')[0]
                    .StripPrefix("sip:", StringComparison.OrdinalIgnoreCase);
                var nm = info.dialog.remote.identity?.display;

                if (!Device.PassNames.Value)
                {
                    nm = null;
                }
                
                caller = Device.CreateContact(new ContactInfo(tel, nm));
            }

            // The peer is looked up by the local extension. When it is not monitored, the bundle
            // is still cached in _peers below.
            var peer = GetMonitoredPeerById(sExt);
            
            var bundle = new Bundle(new Dictionary<string, object>()
            {
                { "HookState", state },
                { "OtherParty", caller }
            });
            
            peer?.Info.UpdateFrom(bundle);

            if (!Device.PassNames.Value)
            {
                name = null;
            }
            
            // The PeerState and its contact are created only on the first message for an
            // extension; later messages only replace State. This keeps the first name, DDI and ext
            // value seen.
            _peers.GetOrAdd(sExt, s =>
            {
                var contact = Device.CreateContact(new ContactInfo(sExt2, name)
                {
                    InternalInfo = new ContactInfo.InternalContactInfo { Ddi = sDdi }
                });

                return new PeerState()
                {
                    Peer = new Peer(this, s, contact),
                };
            }).State = bundle;
        }

        /// <summary>
        /// Dropping the mapping and version makes later NOTIFYs for this user ignored by
        /// ProcessDialogInfo.
        /// </summary>
        protected override Task InnerUnmonitorPeer(Peer peer)
        {
            _monitors.TryRemove(peer.Id.SplitLeft("@"), out _);
            _versions.TryRemove(peer.Id.SplitLeft("@"), out _);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Lists only peers learned through the extras path.
        /// </summary>
        public override Task<Peer[]> FetchPeers() => Task.FromResult(_peers.Values.Select(s => s.Peer).ToArray());

        public override Task<Peer> FetchPeerById(string id) => Task.FromResult(_peers.GetValueOrDefault(id)?.Peer);
    }

    /// <summary>
    /// Every call operation goes through the current client, using the call's HostId parsed as the
    /// integer session id. The ring or ringback tone is recalculated whenever a call is created,
    /// updated or removed.
    /// </summary>
    private class SipTelephonyFeature : TelephonyFeature<SipDevice>, IDisposable
    {
        #region Properties
        
        /// <summary>
        /// The tone currently playing, or null.
        /// </summary>
        private AsyncLocked<PlayingSound> _sound = new AsyncLocked<PlayingSound>();

        /// <summary>
        /// Passed to every SipCall this feature creates.
        /// </summary>
        private Lazy<bool> SipUseDeflect { get; } =
            new Lazy<bool>(() => Branding.Current.GetString("SipUseDeflectBoolean").ToSafe(false));

        #endregion

        #region Ctor

        public SipTelephonyFeature(SipDevice device) : base(device)
        {
            CallHub.CallCreated += CallHubOnCallCreated;
            CallHub.CallRemoved += CallHubOnCallRemoved;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// The Updated handler is detached here so removed calls stop triggering sound updates.
        /// </summary>
        private void CallHubOnCallRemoved(object sender, IXRIRIX.Common.EventArgs.CallEventArgs e)
        {
            Task.Run(UpdateSounds);
            e.Call.Updated -= CallOnUpdated;
        }

        /// <summary>
        /// Each new call gets an Updated handler, so any later state change recalculates the sound.
        /// </summary>
        private void CallHubOnCallCreated(object sender, IXRIRIX.Common.EventArgs.CallEventArgs e)
        {
            Task.Run(UpdateSounds);
            e.Call.Updated += CallOnUpdated;
        }

        private void CallOnUpdated(object sender, IXRIRIX.Common.EventArgs.UpdatedEventArgs e)
        {
            Task.Run(UpdateSounds);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Offered outranks Ringing, so ringback wins when both exist. The same tone type keeps
        /// playing untouched, and a change disposes the old sound before a new one starts. Without
        /// an audio capability or a matching playback device, any sound is stopped and cleared. If
        /// the tone is disabled by branding, the current sound is kept unless no tone is needed at
        /// all.
        /// </summary>
        private Task UpdateSounds()
        {
            return Device.SipObject.ReaderLock(async sip =>
            {
                if (sip == null)
                    return;

                var soundType = Sounds.None;
                var playSound = false;

                if (CallHub.Calls.Any(a => a.CallState == CallState.Offered))
                {
                    soundType = Sounds.Ringback;
                    playSound = Device.PlayRingbackBoolean.Value;
                }
                else if (CallHub.Calls.Any(a => a.CallState == CallState.Ringing))
                {
                    soundType = Sounds.Ring;
                    playSound = Device.PlayRingingBoolean.Value;
                }

                await _sound.UpdateObject(playingSound =>
                {
                    // если нужно играть (вызов в идл/исходящий)
                    if (playSound)
                    {
                        if (playingSound != null && playingSound.Type == soundType)
                        {
                            return Task.FromResult(playingSound);
                        }

                        var cap = (IAudioCapability)Platform.Current.GetCapability(PlatformCapabilityKind.Audio);

                        if (cap == null)
                        {
                            playingSound?.Dispose();

                            return Task.FromResult((PlayingSound)null);
                        }

                        // The ringer key comes from dynamic audio info, else from the load info.
                        // Without a key, the client's first playout device name is matched
                        // case-insensitively against active playback devices. With a key, the
                        // device is matched by id.
                        var info = Device._dynamicAudioInfo ?? Device.LoadInfo.AudioInfo;

                        var deviceId = info?.Ringer?.Key;
                        var devices = cap.EnumerateDevices(ActiveState.Active, AudioDeviceKind.Playback).ToArray();
                        IAudioDevice device = null;

                        if (deviceId.IsNullOrEmpty())
                        {
                            var sipDefaultDevice = sip.EnumeratePlayoutDevices().FirstOrDefault();

                            if (sipDefaultDevice is not null)
                            {
                                device = devices.FirstOrDefault(f => f.Name.Equals(sipDefaultDevice, StringComparison.OrdinalIgnoreCase));
                            }
                        }
                        else
                        {
                            device = devices.FirstOrDefault(f => f.Id == deviceId);
                        }

                        if (device == null)
                        {
                            playingSound?.Dispose();

                            return Task.FromResult((PlayingSound)null);
                        }

                        playingSound?.Dispose();

                        var sound = cap.GetStandardSound(soundType);
                        var newSound = device.LoadSound(sound);
                        newSound.Play(true);

                        return Task.FromResult(new PlayingSound(newSound, soundType));
                    }

                    //(вызов в установлен || нет вызова)
                    if (soundType == Sounds.None && playingSound is not null)
                    {
                        playingSound.Dispose();

                        return Task.FromResult((PlayingSound)null);
                    }

                    return Task.FromResult(playingSound);
                });
            });
        }

        /// <summary>
        /// Every call this feature creates is a SipCall carrying the deflect setting.
        /// </summary>
        public override Call CreateCall(CallUpdateInfo info)
        {
            return new SipCall(this, info, SipUseDeflect.Value);
        }

        /// <summary>
        /// The session id returned by the client becomes the HostId. The call is registered as
        /// outbound Initiated right away, before any client event arrives.
        /// </summary>
        protected override Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
        {
            return Device.SipObject.ReaderLockForResult(client =>
            {
                var id = client.Call(destination.DialString, true);

                return Task.FromResult(CallHub.UpdateCall(new CallUpdateInfo(id.ToString(), CallState.Initiated)
                {
                    Direction = CallDirection.Outbound,
                    IsCallerOwner = true,
                    Called = Device.CreateContact(new ContactInfo(destination.DialString)),
                }, true));
            }, true);
        }

        /// <summary>
        /// Same registration as InnerMakeCallAsync, but dialed through the client's FeatureCall.
        /// </summary>
        public override Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
        {
            return Device.SipObject.ReaderLockForResult(client =>
            {
                var id = client.FeatureCall(destination.DialString);

                return Task.FromResult(CallHub.UpdateCall(new CallUpdateInfo(id.ToString(), CallState.Initiated)
                {
                    Direction = CallDirection.Outbound,
                    IsCallerOwner = true,
                    Called = Device.CreateContact(new ContactInfo(destination.DialString)),
                }, true));
            }, true);
        }

        /// <summary>
        /// Dials the branding pickup code followed by the destination's string form; for code *8
        /// and destination 201 that gives *8201. An empty code throws before anything is dialed.
        /// </summary>
        public override async Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
        {
            var info = Device.StartupInfo;

            if (string.IsNullOrEmpty(info.PickupCode))
            {
                throw new InvalidOperationException("Pickup code is empty!");
            }

            return await InnerMakeCallAsync((PreparedNumber)(info.PickupCode + destination), null);
        }

        /// <summary>
        /// The call is marked Connected as soon as the client accepts the answer, without waiting
        /// for InviteConnected.
        /// </summary>
        protected override Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
        {
            return Device.SipObject.ReaderLock(client =>
            {
                client.Answer(Convert.ToInt32(call.HostId));

                CallHub.UpdateCall(new CallUpdateInfo(call.HostId, CallState.Connected), true);

                return Task.CompletedTask;
            }, true);
        }

        /// <summary>
        /// Client errors are ignored so that the call is always removed from CallHub.
        /// </summary>
        public override Task Hangup(Call call)
        {
            return Device.SipObject.ReaderLock(client =>
            {
                try
                {
                    client.Hangup(Convert.ToInt32(call.HostId));
                }
                catch (Exception)
                {
                    // ignored
                }

                CallHub.RemoveCallByHostId(call.HostId, true);

                return Task.CompletedTask;
            }, true);
        }

        /// <summary>
        /// The call is set to OnHold once the client call returns.
        /// </summary>
        public override Task Hold(Call call)
        {
            return Device.SipObject.ReaderLock(client =>
            {
                client.Hold(Convert.ToInt32(call.HostId));

                CallHub.UpdateCall(new CallUpdateInfo(call.HostId, CallState.OnHold), true);

                return Task.CompletedTask;
            }, true);
        }

        /// <summary>
        /// The call returns to Connected once the client call returns.
        /// </summary>
        protected override Task InnerUnhold(Call call)
        {
            return Device.SipObject.ReaderLock(client =>
            {
                client.Unhold(Convert.ToInt32(call.HostId));

                CallHub.UpdateCall(new CallUpdateInfo(call.HostId, CallState.Connected), true);

                return Task.CompletedTask;
            }, true);
        }

        /// <summary>
        /// The call leaves CallHub as soon as the client's deflect call returns.
        /// </summary>
        public override Task Deflect(Call call, PreparedNumber destination)
        {
            return Device.SipObject.ReaderLock(client =>
            {
                client.Deflect(Convert.ToInt32(call.HostId), destination.DialString);

                CallHub.RemoveCallByHostId(call.HostId, true);

                return Task.CompletedTask;
            }, true);
        }

        public override Task SendDigits(Call call, string digits)
        {
            return Device.SipObject.ReaderLock(client =>
            {
                client.SendDtmf(Convert.ToInt32(call.HostId), digits);

                return Task.CompletedTask;
            }, true);
        }

        /// <summary>
        /// Without managed blind transfer, the client transfers directly, optionally holding first,
        /// and the call is removed from CallHub at once. Otherwise the base class implementation
        /// runs.
        /// </summary>
        public override async Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
        {
            if (!Device.UseManagedBlindTransferBoolean.Value)
            {
                await Device.SipObject.ReaderLock(client =>
                    {
                        client.TransferBlind(Convert.ToInt32(call.HostId), destination.DialString, Device.SendHoldBeforeRefer.Value);

                        CallHub.RemoveCallByHostId(call.HostId, true);

                        return Task.CompletedTask;
                    }
                    , true);
            }
            else
            {
                await base.TransferBlind(call, destination, dialingEndpoint);
            }            
        }

        /// <summary>
        /// The original call moves to ConsultHold, and the new consultation leg, identified by the
        /// returned session id, is added as outbound Initiated.
        /// </summary>
        public override Task<Call> TransferConsult(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
        {
            return Device.SipObject.ReaderLockForResult(client =>
            {
                var retid = client.TransferConsult(Convert.ToInt32(call.HostId), destination.DialString);

                CallHub.UpdateCall(new CallUpdateInfo(call.HostId, CallState.ConsultHold), true);

                return Task.FromResult(CallHub.UpdateCall(new CallUpdateInfo(retid.ToString(), CallState.Initiated)
                {
                    Direction = CallDirection.Outbound,
                }, true));
            }, true);
        }

        /// <summary>
        /// Passes both session ids and the owner's internal number to the client. This method makes
        /// no CallHub change itself.
        /// </summary>
        public override Task TransferComplete(Call heldcall, Call call)
        {
            return Device.SipObject.ReaderLock(client =>
            {
                client.TransferComplete(Convert.ToInt32(heldcall.HostId), Convert.ToInt32(call.HostId),
                    Device.OwnerContactInt.Tel);

                return Task.CompletedTask;
            }, true);
        }

        /// <summary>
        /// Conferencing throws NotSupportedException for every call pair.
        /// </summary>
        public override Task Conference(Call heldcall, Call call)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Stops and clears the tone on a background task; Dispose returns before that finishes.
        /// </summary>
        public void Dispose()
        {
            Task.Run(() => _sound.UpdateObject(o =>
            {
                o?.Dispose();
                return Task.FromResult((PlayingSound)null);
            }));
        }
        
        /// <summary>
        /// Pairs a playing sound with its tone type, so UpdateSounds can tell whether a restart is
        /// needed.
        /// </summary>
        private class PlayingSound : IDisposable
        {
            public ISound Sound { get; }
            public Sounds Type { get; }

            public PlayingSound(ISound sound, Sounds type)
            {
                Sound = sound;
                Type = type;
            }

            /// <summary>
            /// The sound is stopped first and disposed only if it implements IDisposable.
            /// </summary>
            public void Dispose()
            {
                Sound.Stop();

                if (Sound is IDisposable d)
                {
                    d.Dispose();
                }
            }
        }
    }

    private class SipVideoControlFeature : Feature<SipDevice>, IVideoFeature
    {
        #region Ctor

        public SipVideoControlFeature(SipDevice p) : base(p)
        {
        }

        #endregion

        #region Methods

        public void Setup(string cameraId, VideoCodecs codecs, UcSizeF resolution)
        {
        }

        public void AcceptRemoteVideo(Call call, nint hWnd)
        {
        }

        public void ChangeRemoteVideoBitrate(Call call, int bitrateKbps)
        {
        }

        public void StartLocalVideo(nint local)
        {
        }

        public void StopLocalVideo()
        {
        }

        public void SendVideo(Call call)
        {
        }

        public void StopVideo(Call call)
        {
        }

        #endregion
    }

    /// <summary>
    /// Applies audio settings to the current client, then stores them, so rebuilt clients and
    /// ringer selection reuse them. If SetupAudio throws, the previous dynamic setting stays.
    /// </summary>
    private class SipAudioFeature : Feature<SipDevice>, IAudioFeature
    {
        public SipAudioFeature(SipDevice device) : base(device)
        {
        }

        public Task Setup(AudioInfo info)
        {
            return Device.SipObject.ReaderLock(client =>
                                               {
                                                   client.SetupAudio(info);
                                                   Device._dynamicAudioInfo = info;

                                                   return Task.CompletedTask;
                                               }, true);
        }
    }

    #endregion

    /// <summary>
    /// Passed to the base constructor and to the DeviceDescription attribute.
    /// </summary>
    public const DeviceType Type = DeviceType.Sip;
}
