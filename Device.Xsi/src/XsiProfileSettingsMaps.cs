/*
 * Builds a lookup table that maps each profile setting type to a pair of async callbacks: one
 * reads the setting from the phone service through an ISettingsProvider, and one writes it back.
 * Most entries are built from a service name and two conversion functions, so a fetch is one Fetch
 * plus a cast and a save is one Update. The BroadWorks Anywhere entry is hand-written: it reads a
 * parent record plus one record per location, and it saves through separate add, delete and update
 * calls. Typed callbacks are wrapped into untyped delegates so one list can hold every kind, and
 * SettingsMap indexes that list by setting type. Two further dictionaries translate between the
 * simultaneous ring enum and the service's selection enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Utils;
using Device.Xsi.Client;

namespace Device.Xsi
{
    /// <summary>
    /// Holds one entry per profile setting type. Each entry pairs a read from the phone service
    /// with a write back to it.
    /// </summary>
    internal static class XsiProfileSettingsMaps
    {
        /// <summary>
        /// One table entry: a type tag plus a read delegate and a write delegate. All three are
        /// fixed by the constructor and exposed through get-only properties, so an entry cannot be
        /// changed after it is built.
        /// </summary>
        public class ProfileSettingsInfo
        {
            /// <summary>
            /// Arguments are stored as given, with no null checks. A null callback only fails when
            /// something invokes it.
            /// </summary>
            public ProfileSettingsInfo(Type settingType, FetchingCallback fetching, SavingCallback saving)
            {
                SettingType = settingType;
                FetchingCallback = fetching;
                SavingCallback = saving;
            }

            /// <summary>
            /// This is the key used by SettingsMap. For entries built through the generic
            /// subclasses it is typeof(TCs), which is the concrete setting type that the callbacks
            /// produce and accept.
            /// </summary>
            public Type SettingType { get; }
            public FetchingCallback FetchingCallback { get; }
            public SavingCallback SavingCallback { get; }
        }

        /// <summary>
        /// The result is typed as IProfileSetting so that fetchers for different setting kinds fit
        /// one delegate type. The provider parameter is also used for writes, not only reads.
        /// </summary>
        public delegate Task<IProfileSetting> FetchingCallback(ISettingsProvider fetcher);

        /// <summary>
        /// The setting arrives as IProfileSetting. The generic subclasses cast it to their concrete
        /// type before calling the typed callback.
        /// </summary>
        public delegate Task SavingCallback(ISettingsProvider fetcher, IProfileSetting setting);

        /// <summary>
        /// Names are paths relative to the user's settings, for example
        /// "broadworksanywhere/location/" followed by a number.
        /// </summary>
        public interface ISettingsProvider
        {
            /// <summary>
            /// Removes the item stored at the given name. In this file it is used only for Anywhere
            /// locations flagged as removed.
            /// </summary>
            Task Delete(string xsiName);
            /// <summary>
            /// Creates a new item at the name. In this file it is used only for Anywhere locations
            /// flagged as added.
            /// </summary>
            Task Add(string xsiName, object setting);
            /// <summary>
            /// Every caller in this file casts the returned object to the same type it passes as
            /// xsiType, so an implementation has to return an instance of that type.
            /// </summary>
            Task<object> Fetch(string xsiName, Type xsiType);
            /// <summary>
            /// Overwrites the item at the name with the given object. Auto-mapped entries and
            /// unflagged Anywhere locations save through this call.
            /// </summary>
            Task Update(string xsiName, object setting);
        }

        /// <summary>
        /// Adapts typed callbacks to the untyped delegates in the base class. The save cast throws
        /// if it is given a setting of another type.
        /// </summary>
        private class ManualMappedProfileSettingsInfo<TCs> : ProfileSettingsInfo where TCs : IProfileSetting
        {
            /// <summary>
            /// The fetch side wraps the typed callback in an async lambda because Task&lt;TCs&gt;
            /// cannot be converted to Task&lt;IProfileSetting&gt;; awaiting it and returning the
            /// value upcasts the result. The save side hands back the typed task directly, without
            /// awaiting it.
            /// </summary>
            public ManualMappedProfileSettingsInfo(TypedFetchingCallback<TCs> fetchingCallback, TypedSavingCallback<TCs> savingCallback)
                : base(typeof(TCs), async fetcher => await fetchingCallback(fetcher), (fetcher, setting) => savingCallback(fetcher, (TCs)setting))
            {
            }
        }

        /// <summary>
        /// TXsi is the object type read from and written to the service, and TCs is the profile
        /// setting type. The constructor turns two plain conversion functions into the typed fetch
        /// and save callbacks that the base class expects.
        /// </summary>
        private class AutoMappedProfileSettingsInfo<TXsi, TCs> : ManualMappedProfileSettingsInfo<TCs> where TCs : IProfileSetting
        {
            /// <summary>
            /// This covers settings stored under one name whose save is a plain Update of the whole
            /// mapped object.
            /// </summary>
            public AutoMappedProfileSettingsInfo(string xsiName, Func<TXsi, TCs> xsiToCallSetting, Func<TCs, TXsi> callSettingToXsi)
                : base(
                    fetcher =>
                    {
                        // The outer lambda has to return a Task<TCs> to match
                        // TypedFetchingCallback<TCs>. Calling the local async function produces
                        // that task, so any failure from Fetch or the converter surfaces through
                        // the task rather than being thrown here.
                        return Result();

                        // Awaits the fetch for the single name, casts the result, then converts
                        // it. It does nothing else, so the returned setting depends only on the
                        // object the provider returns.
                        async Task<TCs> Result()
                        {
                            // The provider must return an instance of TXsi; any other type makes
                            // this cast throw InvalidCastException.
                            var fetchRes = (TXsi) await fetcher.Fetch(xsiName, typeof(TXsi)).ConfigureAwait(false);
                            // The converters in this list read nested numbers with ?., so a
                            // missing address becomes a null field. For example, a forwarding
                            // record with no forwardToPhoneNumber yields a Destination of null.
                            return xsiToCallSetting(fetchRes);
                        }
                    },
                    (fetcher, setting) =>
                    {
                        // This lambda is not async, so an exception from the converter is thrown
                        // directly to whoever invokes the save callback. It does not come back as
                        // a faulted task.
                        var settingToSave = callSettingToXsi(setting);
                        // The whole converted object is written with one Update at the same name
                        // used for reading. Auto-mapped entries never call Add or Delete.
                        return fetcher.Update(xsiName, settingToSave);
                    }
                )
            {
            }
        }

        /// <summary>
        /// The typed form of the fetch delegate. It lets each entry return its concrete setting
        /// type, and ManualMappedProfileSettingsInfo adapts it to FetchingCallback.
        /// </summary>
        public delegate Task<T> TypedFetchingCallback<T>(ISettingsProvider fetcher) where T : IProfileSetting;

        /// <summary>
        /// The typed form of the save delegate. ManualMappedProfileSettingsInfo adapts it to
        /// SavingCallback by casting the incoming setting.
        /// </summary>
        public delegate Task TypedSavingCallback<T>(ISettingsProvider fetcher, T setting) where T : IProfileSetting;

        /// <summary>
        /// Static field initializers run in the order they are written, so this list has to stay
        /// above SettingsMap; moved below it, the list would still be null when ToDictionary runs.
        /// SettingsMap copies the entries once, so anything added to this list later does not
        /// appear in the map.
        /// </summary>
        public static readonly List<ProfileSettingsInfo> SettingsInfos = new List<ProfileSettingsInfo>
        {
            new ManualMappedProfileSettingsInfo<BroadworksAnywhereProfileSetting>(async fetcher =>
                {
                    // Reads the parent record first, because its location list supplies the phone
                    // numbers used to build each location's name. For example, a phoneNumber whose
                    // Value is 1001 is fetched from "broadworksanywhere/location/1001".
                    var anywhere = (BroadWorksAnywhereInfo) await fetcher.Fetch("broadworksanywhere", typeof(BroadWorksAnywhereInfo)).ConfigureAwait(false);
                    // A null location list gives no per-location fetches, so Locations comes back
                    // empty rather than failing.
                    var locationFetchTasks = anywhere.locations.ToEnumerableWithNullCheck()
                        .Select(async s => (BroadWorksAnywhereLocation) await fetcher.Fetch("broadworksanywhere/location/" + s.phoneNumber.Value, typeof(BroadWorksAnywhereLocation)));
                    // Task.WhenAll keeps the input order, so Locations follow the order the
                    // service listed them.
                    var locations = await Task.WhenAll(locationFetchTasks).ConfigureAwait(false);
                    // Execution only gets here if every location fetch succeeded. If any of them
                    // failed, the awaited WhenAll above threw, and no setting is returned. Only
                    // the two alert flags are taken from the parent record.
                    var res = new BroadworksAnywhereProfileSetting
                    {
                        AlertAllLocationsForClickToDialCalls = anywhere.alertAllLocationsForClickToDialCalls,
                        AlertAllLocationsForGroupPagingCalls = anywhere.alertAllLocationsForGroupPagingCalls,
                    };
                    // Adds to the Locations list that the new setting already holds, one item per
                    // fetched location and in the same order, copying each field across one for
                    // one.
                    res.Locations.AddRange(
                        locations.Select(s => new BroadworksAnywhereProfileSetting.LocationListItem
                        {
                            Number = s.phoneNumber,
                            Description = s.description,
                            UseDiversionInhibitor = s.useDiversionInhibitor,
                            AnswerConfirmationRequired = s.answerConfirmationRequired,
                            BroadworksCallControl = s.broadworksCallControl,
                            Active = s.active
                        })
                    );
                    // The wrapper in ManualMappedProfileSettingsInfo upcasts this to
                    // IProfileSetting for the untyped delegate.
                    return res;
                },
                async (fetcher, setting) =>
                {
                    // The Specified flags make the two alert booleans go out in the request even
                    // when they are false; without them a false value would be left out.
                    var anywhereUpdate = new BroadWorksAnywhereInfo
                    {
                        alertAllLocationsForClickToDialCallsSpecified = true,
                        alertAllLocationsForClickToDialCalls = setting.AlertAllLocationsForClickToDialCalls,
                        alertAllLocationsForGroupPagingCallsSpecified = true,
                        alertAllLocationsForGroupPagingCalls = setting.AlertAllLocationsForGroupPagingCalls
                    };
                    // The parent update is awaited on its own before any location request is
                    // built. If it throws, no add, delete or update is sent for any location.
                    await fetcher.Update("broadworksanywhere", anywhereUpdate).ConfigureAwait(false);
                    // As an example, with locations A unflagged, B flagged removed and C flagged
                    // added, the loop produces one update for A, one delete for B and one add for
                    // C. An entry flagged both added and removed lands in no list.
                    var updateList = new List<BroadWorksAnywhereLocation>();
                    // Deletes use only the phone number taken from these objects to build the
                    // name; the other fields go unused.
                    var deleteList = new List<BroadWorksAnywhereLocation>();
                    // Added locations are created with Add rather than Update, because no item
                    // exists yet at their name.
                    var addList = new List<BroadWorksAnywhereLocation>();
                    // The request has three lists because each location goes to its own endpoint,
                    // keyed by phone number, with a different verb.
                    foreach (var i in setting.Locations)
                    {
                        // Every field's Specified flag is set to true, so each field is written
                        // even when its value is false. The same object shape serves for add,
                        // update and delete.
                        var up = new BroadWorksAnywhereLocation
                        {
                            phoneNumber = i.Number,
                            description = i.Description,
                            active = i.Active,
                            activeSpecified = true,
                            descriptionSpecified = true,
                            useDiversionInhibitor = i.UseDiversionInhibitor,
                            useDiversionInhibitorSpecified = true,
                            broadworksCallControl = i.BroadworksCallControl,
                            broadworksCallControlSpecified = true,
                            answerConfirmationRequired = i.AnswerConfirmationRequired,
                            answerConfirmationRequiredSpecified = true
                        };
                        // A location flagged as added is only added, unless it is also flagged
                        // removed, in which case it is not sent; only unflagged entries are sent as updates.
                        if (i.IsAdded) { if (!i.IsRemoved) addList.Add(up); }
                        else if (i.IsRemoved) deleteList.Add(up);
                        else updateList.Add(up);
                    }
                    // AddRange enumerates each Select immediately, so every provider call is made
                    // here, one after another, without waiting between them. Adds are issued
                    // first, then deletes, then updates, but nothing orders their completion at
                    // the service.
                    var tasks = new List<Task>();
                    // The path segment is built from phoneNumber directly. The fetch side uses
                    // phoneNumber.Value, so this relies on how that type turns into a string.
                    tasks.AddRange(addList.Select(s => fetcher.Add("broadworksanywhere/location/" + s.phoneNumber, s)));
                    // A delete is issued for each removed location with no body, only the name
                    // built from its number.
                    tasks.AddRange(deleteList.Select(s => fetcher.Delete("broadworksanywhere/location/" + s.phoneNumber)));
                    // Each unflagged location is written back in full with Update, so fields the
                    // user did not change are sent as well.
                    tasks.AddRange(updateList.Select(s => fetcher.Update("broadworksanywhere/location/" + s.phoneNumber, s)));
                    // Every add, delete and update is awaited before any failure is raised, so one
                    // failed location does not stop the others from being sent.
                    await TaskUtils.SilentWhenAll(tasks).ConfigureAwait(false);
                    // Tasks that faulted carry their exception here; a cancelled task has no
                    // Exception and is not reported as a failure.
                    var failed = tasks
                        .Where(w => w.Exception != null)
                        .Select(s => s.Exception)
                        .ToArray();
                    // All location failures are rethrown together as one AggregateException. The
                    // "broadworksanywhere" flag update has already been saved by then and is not
                    // rolled back.
                    if (failed.Any()) throw new AggregateException(failed.Cast<Exception>());
                }
            ),
            new AutoMappedProfileSettingsInfo<CallForwardingAlways, CallForwardingAlwaysProfileSetting>(
                "callforwardingalways",
                xsi => new CallForwardingAlwaysProfileSetting
                {
                    Enabled = xsi.active,
                    RingSplash = xsi.ringSplash,
                    Destination = xsi.forwardToPhoneNumber?.Value
                },
                cs => new CallForwardingAlways
                {
                    active = cs.Enabled,
                    activeSpecified = true,
                    ringSplash = cs.RingSplash,
                    ringSplashSpecified = true,
                    forwardToPhoneNumber = cs.Destination.If(string.IsNullOrEmpty, s => null, s => new Address {Value = s}),
                }
            ),
            new AutoMappedProfileSettingsInfo<CallForwardingNotReachable, CallForwardingNotReachableProfileSetting>(
                "callforwardingnotreachable",
                xsi => new CallForwardingNotReachableProfileSetting
                {
                    Enabled = xsi.active,
                    Destination = xsi.forwardToPhoneNumber?.Value
                },
                cs => new CallForwardingNotReachable
                {
                    active = cs.Enabled,
                    activeSpecified = true,
                    forwardToPhoneNumber = cs.Destination.If(string.IsNullOrEmpty, s => null, s => new Address {Value = s}),
                }
            ),
            new AutoMappedProfileSettingsInfo<CallForwardingNoAnswer, CallForwardingNoAnswerProfileSetting>(
                "callforwardingnoanswer",
                xsi => new CallForwardingNoAnswerProfileSetting
                {
                    Enabled = xsi.active,
                    NumRings = xsi.numberOfRings,
                    Destination = xsi.forwardToPhoneNumber?.Value
                },
                cs => new CallForwardingNoAnswer
                {
                    active = cs.Enabled,
                    activeSpecified = true,
                    numberOfRings = cs.NumRings,
                    numberOfRingsSpecified = true,
                    forwardToPhoneNumber = cs.Destination.If(string.IsNullOrEmpty, s => null, s => new Address {Value = s}),
                }
            ),
            new AutoMappedProfileSettingsInfo<CallForwardingBusy, CallForwardingBusyProfileSetting>(
                "callforwardingbusy",
                xsi => new CallForwardingBusyProfileSetting
                {
                    Enabled = xsi.active,
                    Destination = xsi.forwardToPhoneNumber?.Value
                },
                cs => new CallForwardingBusy
                {
                    active = cs.Enabled,
                    activeSpecified = true,
                    forwardToPhoneNumber = cs.Destination.If(string.IsNullOrEmpty, s => null, s => new Address {Value = s}),
                }
            ),
            new AutoMappedProfileSettingsInfo<CallingLineIDDeliveryBlocking, CallingLineIdDeliveryBlockingProfileSetting>(
                "callinglineiddeliveryblocking",
                xsi => new CallingLineIdDeliveryBlockingProfileSetting
                {
                    Enabled = xsi.active,
                },
                cs => new CallingLineIDDeliveryBlocking
                {
                    active = cs.Enabled,
                    activeSpecified = true,
                }
            ),
            new AutoMappedProfileSettingsInfo<RemoteOffice, RemoteOfficeProfileSetting>(
                "remoteoffice",
                xsi => new RemoteOfficeProfileSetting
                {
                    Enabled = xsi.active,
                    RemoteOfficeNumber = xsi.remoteOfficeNumber?.Value
                },
                cs => new RemoteOffice
                {
                    active = cs.Enabled,
                    activeSpecified = true,
                    remoteOfficeNumber = cs.RemoteOfficeNumber.If(string.IsNullOrEmpty, s => null, s => new Address {Value = s}),
                }
            ),
            new AutoMappedProfileSettingsInfo<DoNotDisturb, DoNotDisturbProfileSetting>(
                "donotdisturb",
                xsi => new DoNotDisturbProfileSetting
                {
                    Enabled = xsi.active,
                    RingSplash = xsi.ringSplash
                },
                cs => new DoNotDisturb
                {
                    active = cs.Enabled,
                    activeSpecified = true,
                    ringSplash = cs.RingSplash,
                    ringSplashSpecified = true
                }
            ),
            new AutoMappedProfileSettingsInfo<PersonalAssistant, PersonalAssistantProfileSetting>(
                "PersonalAssistant",
                xsi => new PersonalAssistantProfileSetting
                {
                    RingSplash = xsi.ringSplash,
                    NoExpiry = !xsi.enableExpirationTime,
                    Availability = xsi.presence,
                    AvailabilityDataSource = typeof(PersonalAssistantPresence),
                    TransferTo = xsi.attendantNumber,
                    EnabledTransferTo = xsi.enableTransferToAttendant,
                    Until = xsi.expirationTime.GetValueOrDefault(DateTime.UtcNow)
                },
                cs => new PersonalAssistant
                {
                    ringSplash = cs.RingSplash,
                    ringSplashSpecified = true,
                    enableExpirationTimeSpecified = true,
                    enableExpirationTime = !cs.NoExpiry,
                    expirationTime = cs.Until,
                    expirationTimeSpecified = !cs.NoExpiry,
                    enableTransferToAttendant = cs.EnabledTransferTo,
                    enableTransferToAttendantSpecified = true,
                    attendantNumber = !cs.TransferTo.IsNullOrEmpty() ? cs.TransferTo : null,
                    callToNumberList = null,
                    presence = (PersonalAssistantPresence)cs.Availability,
                    presenceSpecified = true
                }
            ),
            new AutoMappedProfileSettingsInfo<SimultaneousRingPersonal, SimultaneousRingPersonalProfileSetting>(
                "simultaneousringpersonal",
                xsi => new SimultaneousRingPersonalProfileSetting
                {
                    Enabled = xsi.active,
                    RingIfOnACall = xsi.incomingCalls == SimultaneousRingSelection.RingforallIncomingCalls,
                    SimultaneousRingLocations = xsi.simRingLocations?.Select(s => new SimultaneousRingPersonalProfileSetting.SimultaneousRingLocationListItem
                    {
                        AnswerConfirmationRequired = s.answerConfirmationRequired,
                        Destination = s.address?.Value
                    }).ToList() ?? new List<SimultaneousRingPersonalProfileSetting.SimultaneousRingLocationListItem>(),
                    CriteriaActivationList = xsi.criteriaActivationList?.Select(s => new SimultaneousRingPersonalProfileSetting.CriteriaActivationListItem
                    {
                        Enabled = s.active,
                        Name = s.criteriaName,
                        Uri = s.uri,
                    }).ToList() ?? new List<SimultaneousRingPersonalProfileSetting.CriteriaActivationListItem>(),
                },
                cs => new SimultaneousRingPersonal
                {
                    active = cs.Enabled,
                    activeSpecified = true,
                    incomingCalls = cs.RingIfOnACall ? SimultaneousRingSelection.RingforallIncomingCalls : SimultaneousRingSelection.DonotRingifonaCall,
                    simRingLocations = cs.SimultaneousRingLocations
                        .Where(w => !w.IsRemoved)
                        .Select(s => new SimultaneousRingLocation
                        {
                            address = s.Destination.IfNotNullOrDefault(s1 => new Address {Value = s1}),
                            answerConfirmationRequired = s.AnswerConfirmationRequired,
                            answerConfirmationRequiredSpecified = true
                        })
                        .ToArrayOrNullIfEmpty(),
                    criteriaActivationList = cs.CriteriaActivationList
                        .Where(w => !w.IsRemoved)
                        .Select(s => new CriteriaActivation
                        {
                            active = s.Enabled,
                            activeSpecified = true,
                            criteriaName = s.Name,
                            uri = s.Uri
                        })
                        .ToArray(),
                }
            ),
        };

        /// <summary>
        /// ToDictionary throws at type initialisation if two entries share a SettingType, so each
        /// setting type may appear only once.
        /// </summary>
        public static readonly Dictionary<Type, ProfileSettingsInfo> SettingsMap =
            SettingsInfos.ToDictionary(d => d.SettingType);

        /// <summary>
        /// Only two SimultaneousRing values have an entry, so looking up any other value with the
        /// indexer throws KeyNotFoundException. The simultaneousringpersonal entry above does not
        /// use this map; it picks between the same two selections from a boolean.
        /// </summary>
        public static readonly Dictionary<SimultaneousRing, SimultaneousRingSelection> SimultaneousRingToXsiMap = new Dictionary<SimultaneousRing, SimultaneousRingSelection>
        {
            {SimultaneousRing.None, SimultaneousRingSelection.DonotRingifonaCall},
            {SimultaneousRing.SimRingNoSilentAlert, SimultaneousRingSelection.RingforallIncomingCalls}
        };

        /// <summary>
        /// Reverse needs the values in the forward map to be unique. Both values here are distinct,
        /// so each maps back to one key.
        /// </summary>
        public static readonly Dictionary<SimultaneousRingSelection, SimultaneousRing> XsiToSimultaneousRingMap = SimultaneousRingToXsiMap.Reverse();
    }
}
