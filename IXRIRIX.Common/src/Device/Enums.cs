using System;

namespace IXRIRIX.Common
{
    /// <summary>
    /// Call state: a phase bit (Setup, Ringing, Talking) with hold bits; the other names are the
    /// spellings the devices use. Where a device tells two names apart, the second one carries an
    /// extra bit on top of its phase, so both still test true for that phase.
    /// </summary>
    [Flags]
    public enum CallState
    {
        Unknown = 0,
        None = Unknown,
        Setup = 1,
        Ringing = 2,
        Talking = 4,
        LocalHold = 8,
        RemoteHold = 16,
        Conference = 32,
        Disconnected = 64,
        Ended = 128,
        Failed = 256,
        Busy = 512,
        Idle = 1024,
        Park = 2048,
        Transferring = 4096,
        Update = 8192,
        InternalResult = 16384,
        ScreenShare = 32768,

        Initializing = Setup, Initiating = Setup, Initiated = Setup, Dialing = Setup, Dialed = Setup, DialTone = Setup,
        DialBack = Setup, Connecting = Setup, Ringback = Setup, RemoteRinging = Setup, OutboundAlerting = Setup,
        OutboundQueued = Setup, Picking = Setup, Network = Setup,
        Offered = Setup | 1 << 16,
        RingingInbound = Ringing, InboundAlerting = Ringing,
        Alerting = Ringing | 1 << 17,
        Connected = Talking, Active = Talking,
        Answered = Talking | 1 << 18,
        HoldPending = Talking | 1 << 19,
        Conferenced = Conference,
        OnHold = Talking | LocalHold, Held = OnHold,
        RemoteHeld = Talking | RemoteHold,
        ConsultHold = OnHold | 1 << 20, TransferHold = ConsultHold,
    }

    /// <summary>The simple view of a call state the test host uses.</summary>
    public enum SimpleCallState
    {
        Unknown, Setup, Ringing, Talking, Held, Ended,
    }

    public enum HookState
    {
        Unknown, Idle, OnHook, OffHook, Ringing, Held, Busy, DND, NoCalls, Invalid, Offline, Failed, Disconnected,
        ConnectionReset, ConnectionUp, NoLicense, NoMonitor, Error, Loaded, Unloaded, Login, LoginFail, Logout,
    }

    /// <summary>Call actions; pairs spelled two ways by different parts share one value.</summary>
    [Flags]
    public enum CallAction : long
    {
        None = 0,
        Answer = 1,
        Hangup = 1 << 1, Drop = Hangup,
        Hold = 1 << 2,
        Unhold = 1 << 3, Retrieve = Unhold, Resume = Unhold,
        Deflect = 1 << 4,
        TransferBlind = 1 << 5, Transfer = TransferBlind, BlindTransfer = TransferBlind,
        TransferConsult = 1 << 6, SupervisedTransfer = TransferConsult,
        TransferComplete = 1 << 7, CompleteTransfer = TransferComplete,
        TransferCancel = 1 << 8, CancelTransfer = TransferCancel,
        Conference = 1 << 9, CompleteConference = Conference,
        SendDigits = 1 << 10, SendDtmf = SendDigits,
        TransferVm = 1 << 11,
        AllowHoldAll = 1 << 12,
        Remove = 1 << 13,
        Hoff = 1 << 14,
        MuteAll = 1 << 15,
        DropAll = 1 << 16,
        DropLocal = 1 << 17,
        CallUs = 1 << 18,
        RequestCallBackFwdMobil = 1 << 19,
        RequestCallBackFwdOffice = 1 << 20,
        HandleScreenShare = 1 << 21,
        ConfSetup = 1 << 22,
        OriginateTransfer = 1 << 23,
    }

    public enum CallDirection
    {
        Unknown, Incoming, Outgoing, Missed, Transfer,
        Inbound = Incoming, In = Incoming, Outbound = Outgoing,
    }

    public enum DeviceType
    {
        Unknown, API, VirtualAddinHost, AsynchronousXsi, XsiCti, Webex, XsiTeams, Ip, Neptune, Xmpp,
        SoftPhone, Sip, Telephony, InterPts, Rse, XSock, Uh, BroadCloud, BroadWorks, Porta, NetSapiens,
        TeamsConnector, VeldeDor, VeldeDorTeam,
        // The demo device of the test harnesses (011), whose calls are simulated locally.
        Demo,
        // The XSI providers name their primary profile's equipment: the CTI device or the soft (HTTP) client.
        CTI = XsiCti, SoftClient = AsynchronousXsi,
        // NetSapiensProvider names its main profile OAuthSoftphone (served by NetSapiensDevice) and its SIP line SipSoftphone.
        OAuthSoftphone = NetSapiens, SipSoftphone = Sip,
        // VeldeDorProvider names its main profile VeldeDor; the device registers as VeldeDorDevice.
        VeldeDorDevice = VeldeDor,
    }

    public enum DeviceClass
    {
        Default, Primary, Webex, WebexTeams, WebexMobileTeams, Remote, Sip, Xsi, XsiTeams, IpWired, Desktop, SoftPhone,
        NeptuneClient, Xmpp, CC, OAuthSoftphone, WebClient, PhoneToPhone, VeldeDorTeam,
        Softphone = SoftPhone,
    }

    /// <summary>Features a policy can switch on or off; pairs spelled two ways share one value.</summary>
    public enum ControlledFeature
    {
        Unknown, DoNotDisturb, CallForwardingAlways, DirectedCallPickup, CallCenterAgent, CallCenterInbound,
        CallCenterOutbound, CallCenterSupervisor, Login, AddressBookView, HistoryView, ForwardingOffline, ForwardingBusy,
        ForwardingNoReply, Control, OtherHistory, AddressBookEditing, AddressBookEditingOtherContacts, Pickup, Presence,
        Api, Acd, AcdAgent, AcdAgentState, AcdCallOutcome, AcdOutgoingNumber, NoAgentState, NoAcdOutgoing,
        NoAcdCallOutcome, NoPickup, Conference, ConferenceManagement, PickupGroup, AddressBook, Bluetooth, Busylight,
        CCPrivateRead, CCPrivateWrite, CCSharedRead, CCSharedWrite, CRM, CRMActivity, CRMNewContact, CRMPlus,
        CallHistory, CloudContacts, Configuration, CustomEvents, Features, OthersCalls, OwnPhoto, Password, Photos,
        ScreenRead, Toolbar,
        API = Api, ACD = Acd,
    }

    public enum Availability
    {
        Unknown, Available, Busy, BusyInternal, BusyPlus, DoNotDisturb, DndInternal, DndPlus, InternalDndPlus, OnCall,
        OnCall2, OnConference, InACall, InAMeeting, Presenting, Inactive, OutOfOffice, InvalidOrBlocked, Hold, Ringing,
        Acw, AcwPlus,
        Dnd = DoNotDisturb,
    }

    public enum AgentState
    {
        Unknown, Available, Unavailable, WrapUp, SignOut,
        PC = WrapUp,
    }
}

namespace IXRIRIX.Common.Device
{
    /// <summary>Device features; the two spellings some parts use share one value.</summary>
    public enum FeatureType
    {
        Telephony, Peer, CallHistory, Agent, ProfileSettings, Audio, VideoControl, Network,
        Peers = Peer, Agents = Agent, AgentStatus = Agent,
    }

    /// <summary>How placing a monitor went (Valid, Invalid, Detached); a result made from a code carries the server's message.</summary>
    public sealed class MonitorResult
    {
        public static readonly MonitorResult Valid = new MonitorResult(0, null), Invalid = new MonitorResult(1, null), Detached = new MonitorResult(2, null);

        public MonitorResult(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; }
        public string Message { get; }

        public override bool Equals(object obj) => obj is MonitorResult r && r.Code == Code;
        public override int GetHashCode() => Code;
        public static bool operator ==(MonitorResult a, MonitorResult b) => a?.Code == b?.Code;
        public static bool operator !=(MonitorResult a, MonitorResult b) => !(a == b);
    }
}
