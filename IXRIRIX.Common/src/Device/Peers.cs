using System;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Misc;

namespace IXRIRIX.Common.Device
{
    /// <summary>A colleague in a device's directory.</summary>
    public class Peer
    {
        public Peer(IPeerFeature feature, string id, Contact contact, string avatarURI = null, string emailAddress = null, bool isStatic = false)
        {
            Feature = feature;
            Id = id;
            Contact = contact;
            AvatarUri = avatarURI;
            EmailAddress = emailAddress;
            IsStatic = isStatic;
        }

        public IPeerFeature Feature { get; }
        public string Id { get; }
        public Contact Contact { get; }
        public string AvatarUri { get; }
        public string EmailAddress { get; }

        /// <summary>A peer whose state is read once instead of monitored.</summary>
        public bool IsStatic { get; }

        /// <summary>
        /// A null Contact prints as nothing after the id.
        /// </summary>
        public override string ToString() => $"{Id} {Contact}";
    }

    /// <summary>
    /// A peer whose state is watched. Info holds HookState, OtherParty, DirectionState, IsOnline
    /// and Availability as the device reports them.
    /// </summary>
    public class MonitoredPeer
    {
        public MonitoredPeer(Peer peer)
        {
            Peer = peer;
        }

        public Peer Peer { get; }
        /// <summary>
        /// Reads through Peer, so a MonitoredPeer built with a null peer throws here.
        /// </summary>
        public string Id => Peer.Id;
        public Bundle Info { get; } = new Bundle();
        public bool IsInvalid { get; private set; }
        public bool IsDetached { get; private set; }
        public string InvalidMessage { get; private set; }

        /// <summary>
        /// Builds a new Peer with the same details bound to another feature. The wrapped Peer keeps
        /// its own Feature.
        /// </summary>
        public Peer ToPeer(IPeerFeature feature) =>
            new Peer(feature, Peer.Id, Peer.Contact, Peer.AvatarUri, Peer.EmailAddress, Peer.IsStatic);

        /// <summary>The device cannot monitor this peer.</summary>
        public virtual void MakeInvalid(string message = null)
        {
            IsInvalid = true;
            InvalidMessage = message;
        }

        /// <summary>The monitor is gone for now (no connection); it is placed again later.</summary>
        public virtual void Detach() => IsDetached = true;

        /// <summary>
        /// Re-attaching clears the invalid mark too, so a peer the device could not monitor gets
        /// another try after each reconnect. InvalidMessage keeps its last text.
        /// </summary>
        internal void Attach()
        {
            IsDetached = false;
            IsInvalid = false;
        }

        public override string ToString() => $"{Peer} [{Info}]";
    }

    public class PeerProfile
    {
        public string Fullname { get; set; }
        public string Nickname { get; set; }
        public RawImage Photo { get; set; }
    }

    public class CallHistoryItem
    {
        public CallHistoryItem(string id)
        {
            Id = id;
        }

        public string Id { get; }
        public CallDirection Direction { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public TimeSpan Duration { get; set; }
        public bool IsAnswered { get; set; }
        public bool IsExternal { get; set; }
        public Contact CallerContact { get; set; }
        public Contact CalledContact { get; set; }

        /// <summary>
        /// Any direction other than Outgoing yields the caller.
        /// </summary>
        public Contact OtherParty => Direction == CallDirection.Outgoing ? CalledContact : CallerContact;

        /// <summary>
        /// The "u" format prints the value as stored and appends Z without converting, so
        /// StartTimeUtc must already hold UTC.
        /// </summary>
        public override string ToString() => $"{StartTimeUtc:u} {Direction} {CallerContact} -> {CalledContact} {Duration}";
    }

    public class CallCenter
    {
        public CallCenter(IAgentFeature feature, string id)
        {
            Feature = feature;
            Id = id;
            // Name is the id until a subclass sets a display name.
            Name = id;
        }

        public IAgentFeature Feature { get; }
        public string Id { get; }
        public string Name { get; protected set; }
        public string PhoneNumber { get; protected set; }
        /// <summary>
        /// Empty arrays rather than null, so callers can enumerate before a subclass fills them.
        /// </summary>
        public Outcome[] Outcomes { get; protected set; } = new Outcome[0];
        public OutgoingNumber[] OutgoingNumbers { get; protected set; } = new OutgoingNumber[0];

        public override string ToString() => $"{Id} {Name}";
    }

    /// <summary>A disposition code of a call centre.</summary>
    public class Outcome
    {
        public Outcome(CallCenter callCenter, string code, string description)
        {
            CallCenter = callCenter;
            Code = code;
            Description = description;
        }

        public CallCenter CallCenter { get; }
        public string Code { get; }
        /// <summary>
        /// The same value as Code under a second name.
        /// </summary>
        public string OutcomeId => Code;
        public string Description { get; }
    }

    /// <summary>A number of a call centre an agent's outgoing calls can show.</summary>
    public class OutgoingNumber
    {
        public OutgoingNumber(CallCenter callCenter, string id, string name, PreparedNumber number)
        {
            CallCenter = callCenter;
            Id = id;
            Name = name;
            Number = number;
        }

        public CallCenter CallCenter { get; }
        public string Id { get; }
        public string Name { get; }
        public PreparedNumber Number { get; }
    }

    /// <summary>A reason an agent gives for being unavailable.</summary>
    public class BreakReasonInfo
    {
        public BreakReasonInfo(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
    }

    /// <summary>An agent state a device offers, with its shown name.</summary>
    public class AgentStateInfo
    {
        public AgentStateInfo(AgentState state, string name = null)
        {
            State = state;
            // With no name given, the enum member's own name is shown.
            Name = name ?? state.ToString();
        }

        public AgentState State { get; }
        public string Name { get; }
    }

    public class AgentStatePair
    {
        public AgentStatePair(AgentState agentState, string breakReasonId = null)
        {
            AgentState = agentState;
            // Null when no break reason goes with the state.
            BreakReasonId = breakReasonId;
        }

        public AgentState AgentState { get; }
        public string BreakReasonId { get; }
    }
}

namespace IXRIRIX.Common.Device.Exceptions
{
    public class MaximumPeerFetchSizeExceededException : Exception
    {
        /// <summary>
        /// Carries both counts so a caller can report how far over the limit the directory is, e.g.
        /// 1200 against 1000.
        /// </summary>
        public MaximumPeerFetchSizeExceededException(int size, int maximum)
            : base($"The directory holds {size} peers, more than the {maximum} that can be fetched")
        {
            Size = size;
            Maximum = maximum;
        }

        public int Size { get; }
        public int Maximum { get; }
    }
}
