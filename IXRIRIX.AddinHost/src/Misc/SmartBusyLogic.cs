/*
 * Turns availability changes into one automatic profile-setting change: when the user enters a
 * chosen busy-like state, either Do Not Disturb is enabled or call forwarding is set to
 * Destination, depending on the branding flag; when the user leaves that state, it is undone. Each
 * change reads the current setting from the host, edits it and pushes it back. Calls to Update are
 * serialized, and _wasBusy makes the class act only when the computed busy state flips.
 */
using System;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using UC.Domain;
using UC.Domain.Models;

namespace IXRIRIX.AddinHost.Misc
{
	public class SmartBusyLogic
	{
		private readonly IAddinHost _host;

		public bool WhenOnCallOrConference
		{
			get;
			set;
		}

		public bool WhenBusyOrDnd
		{
			get;
			set;
		}

		public bool WhenOnMeeting
		{
			get;
			set;
		}

		public string Destination
		{
			get;
			set;
		}

		/// <summary>
		/// DND mode needs no target, while forwarding mode is valid only with a non-empty
		/// Destination; Update itself does not check this.
		/// </summary>
		public bool IsValid => Branding.Other.SmartBusyAsDnd || !Destination.IsNullOrEmpty();

		/// <summary>
		/// With all three triggers off, Update computes v as false every time, so the only thing it
		/// can still do is undo an earlier change.
		/// </summary>
		public bool IsEnabled => WhenBusyOrDnd || WhenOnCallOrConference || WhenOnMeeting;

		/// <summary>
		/// Update awaits host calls while it holds this lock, so overlapping updates cannot
		/// interleave their fetch/modify/push steps or race on _wasBusy.
		/// </summary>
		private readonly AsyncLock _overlappingLock = new AsyncLock();

		/// <summary>
		/// Starts false, so the first busy availability always triggers a push.
		/// </summary>
		private bool _wasBusy;

		public SmartBusyLogic(IAddinHost host)
		{
			_host = host;
		}

		public async Task Update(Availability av)
		{
			using (await _overlappingLock.LockAsync())
			{
				// v collects whether the new availability matches any enabled trigger;
				// OnConference can satisfy both the call trigger and the meeting trigger.
				bool v = WhenOnCallOrConference && (av == Availability.OnCall || av == Availability.OnCall2 || av == Availability.AcwPlus || av == Availability.Acw || av == Availability.OnConference || av == Availability.Ringing || av == Availability.Hold);
				if (WhenBusyOrDnd && (av == Availability.Busy || av == Availability.BusyPlus || av == Availability.BusyInternal || av == Availability.Dnd || av == Availability.DndPlus || av == Availability.DndInternal || av == Availability.InternalDndPlus))
				{
					v = true;
				}
				if (WhenOnMeeting && av == Availability.OnConference)
				{
					v = true;
				}
				// Only transitions act: with WhenBusyOrDnd set, Busy followed by Busy pushes once,
				// because the second call sees _wasBusy true and v true and does nothing.
				if (!_wasBusy && v)
				{
					if (Branding.Other.SmartBusyAsDnd)
					{
						// Only Enabled is changed on the fetched setting before it is pushed back,
						// so its other fields keep their current values.
						ProfileSettingModel profileSettingModel = await _host.FetchProfileSetting<DoNotDisturbProfileSetting>();
						DoNotDisturbProfileSetting doNotDisturbProfileSetting = (DoNotDisturbProfileSetting)profileSettingModel.Setting;
						doNotDisturbProfileSetting.Enabled = true;
						await _host.PushProfileSetting(ProfileSettingModel.FromSetting(doNotDisturbProfileSetting));
					}
					else
					{
						ProfileSettingModel profileSettingModel2 = await _host.FetchProfileSetting<CallForwardingAlwaysProfileSetting>();
						CallForwardingAlwaysProfileSetting callForwardingAlwaysProfileSetting = (CallForwardingAlwaysProfileSetting)profileSettingModel2.Setting;
						callForwardingAlwaysProfileSetting.Enabled = true;
						callForwardingAlwaysProfileSetting.Destination = Destination;
						await _host.PushProfileSetting(ProfileSettingModel.FromSetting(callForwardingAlwaysProfileSetting));
					}
					// This is set only after the push has completed; if the push throws, _wasBusy
					// stays false and the next busy update tries again.
					_wasBusy = true;
				}
				else if (_wasBusy && !v)
				{
					// DND is switched off without checking its state, unlike forwarding below.
					if (Branding.Other.SmartBusyAsDnd)
					{
						ProfileSettingModel profileSettingModel3 = await _host.FetchProfileSetting<DoNotDisturbProfileSetting>();
						DoNotDisturbProfileSetting doNotDisturbProfileSetting2 = (DoNotDisturbProfileSetting)profileSettingModel3.Setting;
						doNotDisturbProfileSetting2.Enabled = false;
						await _host.PushProfileSetting(ProfileSettingModel.FromSetting(doNotDisturbProfileSetting2));
					}
					else
					{
						ProfileSettingModel profileSettingModel4 = await _host.FetchProfileSetting<CallForwardingAlwaysProfileSetting>();
						CallForwardingAlwaysProfileSetting callForwardingAlwaysProfileSetting2 = (CallForwardingAlwaysProfileSetting)profileSettingModel4.Setting;
						// Forwarding is disabled only if it is still on and still points at
						// Destination; a forward the user has pointed elsewhere is left alone,
						// though _wasBusy is cleared either way.
						if (callForwardingAlwaysProfileSetting2.Enabled && callForwardingAlwaysProfileSetting2.Destination == Destination)
						{
							callForwardingAlwaysProfileSetting2.Enabled = false;
							await _host.PushProfileSetting(ProfileSettingModel.FromSetting(callForwardingAlwaysProfileSetting2));
						}
					}
					_wasBusy = false;
				}
			}
		}
	}
}
