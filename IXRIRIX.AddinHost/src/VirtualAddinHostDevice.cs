/*
 * Provides an in-process device with no backing connection, which DefaultAddinHost loads and adds
 * to the device hub. Loading only marks it ready, and it exposes only a peer feature. That feature
 * keeps the user's own availability in memory and raises a change notification only when a
 * different value is stored. Peer monitoring reports every peer as invalid, and peer fetching
 * returns an empty list.
 */
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;

namespace IXRIRIX.AddinHost {
	internal class VirtualAddinHostDevice : DeviceBase {
		private readonly AddinPeerFeature _peerFeature;

		public VirtualAddinHostDevice() : base(DeviceType.VirtualAddinHost) {
			_peerFeature = new AddinPeerFeature(this);
		}

		/// <summary>
		/// Only FeatureType.Peer is supported; every other feature type returns null.
		/// </summary>
		public override IFeature GetFeature(FeatureType type) {
			if (type == FeatureType.Peer) {
				return _peerFeature;
			}
			return null;
		}

		internal class AddinPeerFeature : PeerFeature<VirtualAddinHostDevice> {
			private AvailabilityPair _availabilityPair;

			public AddinPeerFeature(VirtualAddinHostDevice virtualAddinHostDevice) : base(virtualAddinHostDevice) {
			}

			public override Task<AvailabilityPair> FetchMyAvailability() => Task.FromResult(_availabilityPair);

			/// <summary>
			/// Stores the value and raises OnMyAvailabilityChanged only when it differs from the
			/// stored pair, so setting the same availability twice notifies listeners once.
			/// </summary>
			public override Task UpdateMyAvailability(AvailabilityPair availability) {
				if (!_availabilityPair.Equals(availability)) {
					_availabilityPair = availability;
					OnMyAvailabilityChanged(availability);
				}
				return Task.CompletedTask;
			}

			protected override Task<MonitorResult> InnerMonitorPeer(Peer peer) => Task.FromResult(MonitorResult.Invalid);

			protected override Task InnerUnmonitorPeer(Peer peer) => Task.CompletedTask;

			public override Task<Peer[]> FetchPeers() => Task.FromResult(new Peer[0]);

			public override Task<Peer> FetchPeerById(string id) {
				throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Each invocation throws TerminateKeepAliveException instead of doing keep-alive work.
		/// </summary>
		protected override Task KeepAliveProc(KeepAliveState arg) {
			throw new TerminateKeepAliveException("Virtual Addin Device doesn't support keep alive");
		}

		/// <summary>
		/// Ignores the load info, marks the device ready at once and returns a null load result.
		/// </summary>
		protected override Task<object> InnerLoad(DeviceLoadInfo cfg) {
			IsReady = true;
			return Task.FromResult<object>(null);
		}

		protected override Task InnerUnload(bool reset) => Task.CompletedTask;

		public override bool IsVirtual => true;
	}
}
