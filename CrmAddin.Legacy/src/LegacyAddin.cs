using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.AddinHost;
using IXRIRIX.AddinHost.Models;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Storage;
using UC.Domain.Models;
using UCClient;
using SearchParameters = IXRIRIX.Common.Core.SearchParameters;

namespace CrmAddin.Legacy
{
    /// <summary>
    /// A CRM add-in instance over a legacy add-in class (an <see cref="addinsBase"/> of the legacy
    /// add-ins assembly, named by <see cref="CrmAddinType.TypeFullName"/>). The legacy add-in is
    /// made on first use and kept until disposed; loading gives it the configuration packet stored
    /// under <see cref="ConfigKey"/>. Lookups, the cache and "show contact" go to its host methods,
    /// one call at a time, and its contact packets become address-book records. A legacy add-in that
    /// follows calls (ContactsWithEventsBase) gets the host's calls and its call control.
    /// </summary>
    public class LegacyAddin : ICrmAddin, ISearchFeature, ICursorFeature, IActionFeature, IDisposable
    {
        /// <summary>The storage key of the legacy configuration packet (its XML).</summary>
        public const string ConfigKey = "Config";

        /// <summary>The action of every record: open it in the CRM.</summary>
        public const string ShowContactAction = "ShowContact";

        private static readonly FieldDescriptor[] KnownFields =
        {
            new FieldDescriptor("ContactName", "Name", FieldType.Text, FieldWellKnownName.DisplayName),
            new FieldDescriptor("CompanyName", "Company", FieldType.Text, FieldWellKnownName.Company),
            new FieldDescriptor("Job", "Job title", FieldType.Text, FieldWellKnownName.JobTitle),
            new FieldDescriptor("Email", "Email", FieldType.Email, FieldWellKnownName.Email),
            new FieldDescriptor("Web", "Web", FieldType.Url, FieldWellKnownName.Website),
            new FieldDescriptor("Telephone\\Phone", "Phone", FieldType.Telephone, FieldWellKnownName.Telephone),
            new FieldDescriptor("Telephone\\Work", "Work", FieldType.Telephone, FieldWellKnownName.Telephone),
            new FieldDescriptor("Telephone\\Home", "Home", FieldType.Telephone, FieldWellKnownName.Telephone),
            new FieldDescriptor("Telephone\\Mobile", "Mobile", FieldType.Telephone, FieldWellKnownName.Mobile),
            new FieldDescriptor("Telephone\\Fax", "Fax", FieldType.Telephone, FieldWellKnownName.Fax),
            new FieldDescriptor("Address\\Business", "Business address", FieldType.Text, FieldWellKnownName.Address),
            new FieldDescriptor("Address\\Home", "Home address", FieldType.Text, FieldWellKnownName.Address),
            new FieldDescriptor("Notes", "Notes", FieldType.Text, FieldWellKnownName.Note),
        };

        /// <summary>The packet values that are no fields: the record's keys and a result's status.</summary>
        private static readonly string[] NoFields = { "Id", "OriginalId", "ContactType", "Result", "ErrorCode", "Description" };

        private static readonly AddressBookRecordType ContactType = new AddressBookRecordType("Contact", "Contact", KnownFields);
        private static readonly AddressBookRecordType CompanyType = new AddressBookRecordType("Company", "Company", KnownFields);

        private readonly CrmAddinType _type;
        private readonly IAddinHost _host;
        private readonly SemaphoreSlim _calls = new SemaphoreSlim(1, 1);
        private readonly Dictionary<string, dbPacket> _connections = new Dictionary<string, dbPacket>();
        private readonly Dictionary<string, string> _placed = new Dictionary<string, string>();
        private MergedCallModel[] _held;
        private int _placing;
        private addinsBase _legacy;
        private bool _loaded;

        public LegacyAddin(string id, CrmAddinType type, IAddinHost host)
        {
            Id = id;
            _type = type;
            _host = host;
        }

        public string Id { get; }

        public IEnumerable<AddressBookRecordType> RecordTypes => new[] { ContactType, CompanyType };

        /// <summary>The legacy add-in, made on first use.</summary>
        public addinsBase Legacy
        {
            get
            {
                if (_legacy == null)
                {
                    _legacy = (addinsBase)Activator.CreateInstance(FindType());
                    _legacy.LogRowAdded += (s, row) => Logger.Info($"[{Id}] {row}");
                }

                return _legacy;
            }
        }

        public ICrmConfiguration CreateConfiguration() => new LegacyConfiguration(Legacy);

        public async Task Load(IKeyValueStorage storage)
        {
            var config = await ReadConfig(storage).ConfigureAwait(false);
            if (Legacy is ContactsWithEventsBase withEvents && _host != null)
            {
                withEvents.Attach(DoCallAction);
                _host.Event -= OnHostEvent;
                _host.Event += OnHostEvent;
            }
            try
            {
                await Call(() =>
                {
                    Check(Legacy.Initialize(config), "initialize");
                    return Check(Legacy.Load(), "load");
                }).ConfigureAwait(false);
            }
            catch
            {
                // An add-in whose load failed follows no calls: it has nothing to send them with.
                if (_host != null)
                    _host.Event -= OnHostEvent;
                throw;
            }
            _loaded = true;
            Logger.Debug($"Legacy add-in {Id} loaded: {_type.TypeFullName}");
        }

        public Task Unload()
        {
            _loaded = false;
            if (_host != null)
                _host.Event -= OnHostEvent;
            return _legacy == null ? Task.CompletedTask : Call(() => Check(_legacy.Unload(), "unload"));
        }

        /// <summary>
        /// The host's calls as the legacy add-in's connection packets (as the UC Server sends them): ADD for a
        /// new call, UPDATE for one it knows, REMOVE (DISCONNECTED) once a call is gone. While a MAKECALL is placed
        /// the calls are told once it is placed, as they are then.
        /// </summary>
        private void OnHostEvent(object sender, AddinHostEventEventArgs e)
        {
            if (!(e.Event is CallsChangedEventModel changed) || !(_legacy is ContactsWithEventsBase legacy))
                return;
            lock (_connections)
            {
                _held = changed.Payload?.Calls ?? new MergedCallModel[0];
                if (_placing == 0)
                    Tell(legacy);
            }
        }

        private void Tell(ContactsWithEventsBase legacy)
        {
            lock (_connections)
            {
                var calls = _held;
                _held = null;
                foreach (var call in calls)
                {
                    var packet = new dbPacket("Connection");
                    packet["Id"] = call.Id;
                    packet["State"] = call.SimpleCallState switch
                    {
                        SimpleCallState.Setup => "DIALING",
                        SimpleCallState.Ringing => "RINGING",
                        SimpleCallState.Talking => "CONNECTED",
                        SimpleCallState.Held => "HELD",
                        SimpleCallState.Ended => "DISCONNECTED",
                        _ => "",
                    };
                    packet["Direction"] = call.Direction == CallDirection.Outgoing ? "Outbound" : "Inbound";
                    packet["CallerTel"] = call.CallerContact?.Tel ?? "";
                    packet["CalledTel"] = _placed.TryGetValue(call.Id, out var placed) ? placed : call.CalledContact?.Tel ?? "";
                    packet["Internal"] = call.OtherParty?.Type == ContactModel.ContactType.User ? "1" : "0";
                    legacy.OnConnectionChanged(_connections.ContainsKey(call.Id) ? "UPDATE" : "ADD", packet);
                    _connections[call.Id] = packet;
                }

                foreach (var gone in _connections.Keys.Except(calls.Select(c => c.Id)).ToArray())
                {
                    _connections[gone]["State"] = "DISCONNECTED";
                    legacy.OnConnectionChanged("REMOVE", _connections[gone]);
                    _connections.Remove(gone);
                    _placed.Remove(gone);
                }
            }
        }

        /// <summary>The legacy add-in's call control (as dbSession.DoAction) carried out by the host.</summary>
        private dbResult DoCallAction(string action, dbPacket values)
        {
            var id = values.get_Value("Id", "").ToString();
            if (action == "MAKECALL")
            {
                // As a phone system does, the host answers first and places the call after it: the add-in has taken
                // in the answer before it hears of the call, told with the Destination asked for as its CalledTel.
                var destination = values.get_Value("Destination", "").ToString();
                lock (_connections)
                    _placing++;
                Task.Run(() => _host.MakeCall(destination)).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                        Logger.Exception(t.Exception.GetBaseException(), $"[{Id}] {action}");
                    lock (_connections)
                    {
                        if (t.Status == TaskStatus.RanToCompletion && t.Result != null)
                            _placed[t.Result.Id] = destination;
                        if (--_placing == 0 && _held != null && _legacy is ContactsWithEventsBase legacy)
                            Tell(legacy);
                    }
                });
                return new dbResult("SUCCESS");
            }
            try
            {
                var task = action switch
                {
                    "ANSWER" => _host.DoCallAction(CallAction.Answer, id, null),
                    "HOLD" => _host.DoCallAction(CallAction.Hold, id, null),
                    "UNHOLD" => _host.DoCallAction(CallAction.Unhold, id, null),
                    "HANGUP" => _host.DoCallAction(CallAction.Hangup, id, null),
                    _ => throw new NotSupportedException(action),
                };
                task.GetAwaiter().GetResult();
                return new dbResult("SUCCESS");
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"[{Id}] {action}");
                return new dbResult("FAILURE", "UNDERLYING", e.Message);
            }
        }

        /// <summary>
        /// A record by Id (GetContactData), else a lookup: the number with its area's prefixes,
        /// names as Who, places as Where, other words as What, the email, and Offset + Count rows,
        /// of which the first Offset are skipped. No data (NODATA, DATAERROR) gives no records.
        /// </summary>
        public Task<AddressBookRecord[]> Search(SearchParameters parameters) => Call(() =>
        {
            if (!string.IsNullOrEmpty(parameters.Id))
            {
                var data = Legacy.GetContactData(parameters.Id);
                return data == null || !data.Valid() ? new AddressBookRecord[0] : new[] { ToRecord(data, parameters.Id) };
            }

            var values = new dbValues();
            var number = parameters.TelephoneNumber;
            values.set_Value("Telephone", null, number?.Tel ?? parameters.Query ?? "");
            if (number?.Area != null)
            {
                values.set_Value("StdAccess", null, number.Area.TrunkPrefix);
                values.set_Value("InternationalAccess", null, number.Area.InternationalPrefix);
                values.set_Value("CountryCallingCode", null, number.Area.CountryCode);
            }
            values.set_Value("Who", null, string.Join(" ", parameters.Names ?? new string[0]));
            values.set_Value("Where", null, string.Join(" ", parameters.Places ?? new string[0]));
            values.set_Value("What", null, string.Join(" ", parameters.Others ?? new string[0]));
            values.set_Value("Email", null, parameters.EmailAddress ?? "");
            values.set_Value("MaxRows", null, parameters.Offset + parameters.Count);

            var result = Legacy.Lookup(values);
            if (!result.Success)
            {
                if (result.ErrorCode == "NODATA" || result.ErrorCode == "DATAERROR")
                    return new AddressBookRecord[0];
                throw new InvalidOperationException("Lookup failed: " + result.DebugOutput());
            }

            return result.get_SubPacket("Entities", false).SubPackets
                .Select(p => ToRecord(p, null))
                .Skip(parameters.Offset)
                .ToArray();
        });

        /// <summary>A legacy cache can only be read whole: the cursor starts with Reset, then adds every record.</summary>
        public ICursor GetCursor(CursorParameters parameters) => new LegacyCursor(this, parameters.MaxPageSize);

        public Task DoAction(AddinAction action)
        {
            if (action.Action != ShowContactAction)
                throw new NotSupportedException("Unknown action " + action.Action);
            return Call(() => Check(Legacy.ShowContact(action.Record.Id), "show contact"));
        }

        public void Dispose()
        {
            // The pass's end disposes it before the session logs out: a loaded add-in is unloaded first.
            if (_loaded)
                Task.WaitAny(new Task[] { Unload() }, TimeSpan.FromSeconds(10));
            if (_host != null)
                _host.Event -= OnHostEvent;
            _legacy?.Dispose();
            _legacy = null;
        }

        internal static async Task<dbPacket> ReadConfig(IKeyValueStorage storage)
        {
            var xml = storage == null ? null : await storage.GetString(ConfigKey).ConfigureAwait(false);
            return string.IsNullOrEmpty(xml) ? new dbPacket("Config") : new dbPacket(XmlHelper.StringToElement(xml));
        }

        private Type FindType()
        {
            var location = _type.AssemblyLocation;
            var type = !string.IsNullOrEmpty(location) && File.Exists(location)
                ? Assembly.LoadFrom(location).GetType(_type.TypeFullName, false)
                : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(_type.TypeFullName, false)).FirstOrDefault(t => t != null);
            return type ?? throw new TypeLoadException($"Legacy add-in {_type.TypeFullName} not found");
        }

        /// <summary>Runs a call to the legacy add-in off the caller's thread, after the one before it.</summary>
        private async Task<T> Call<T>(Func<T> call)
        {
            await _calls.WaitAsync().ConfigureAwait(false);
            try
            {
                return await Task.Run(call).ConfigureAwait(false);
            }
            finally
            {
                _calls.Release();
            }
        }

        private static dbResult Check(dbResult result, string what) =>
            result.Success ? result : throw new InvalidOperationException($"Legacy {what} failed: {result.DebugOutput()}");

        /// <summary>
        /// A contact packet as a record: ContactType Company gives a company, else a contact; each
        /// value becomes a field (Telephone\type one per number, Address\kind its parts joined).
        /// </summary>
        private AddressBookRecord ToRecord(dbPacket contact, string id)
        {
            var company = contact.get_Value("ContactType", "").ToString() == "Company";
            var record = new AddressBookRecord(company ? CompanyType : ContactType, contact.get_Value("Id", "").ToString().Length > 0 ? contact.get_Value("Id", "").ToString() : id)
            {
                Addin = this
            };
            foreach (var value in contact.SubPackets.Where(p => !NoFields.Contains(p.Name)))
            {
                if (value.Name == "Telephone")
                    foreach (var tel in value.SubPackets)
                        AddField(record, "Telephone\\" + tel.Name, tel.InnerText);
                else if (value.Name == "Address")
                    foreach (var address in value.SubPackets)
                        AddField(record, "Address\\" + address.Name, string.Join(", ", address.SubPackets.OrderBy(p => AddressOrder(p.Name)).Select(p => p.InnerText).Where(s => s.Length > 0)));
                else
                    AddField(record, value.Name, value.InnerText);
            }

            record.Actions.Add(new AddinAction(record, ShowContactAction) { DisplayText = "Show contact" });
            return record;
        }

        /// <summary>Street lines first, then town, county, postal code and country, whatever order the add-in set them in.</summary>
        private static int AddressOrder(string part) =>
            part.StartsWith("Street", StringComparison.OrdinalIgnoreCase) ? 0 : Array.IndexOf(new[] { "Town", "County", "PostalCode", "Country" }, part) + 1 is var i && i > 0 ? i : 5;

        private static void AddField(AddressBookRecord record, string id, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            var descriptor = KnownFields.FirstOrDefault(f => string.Equals(f.Id, id, StringComparison.OrdinalIgnoreCase)) ?? new FieldDescriptor(id, id);
            record.Fields.Add(new AddressBookField(descriptor, value));
        }

        private class LegacyCursor : ICursor
        {
            private readonly LegacyAddin _addin;
            private readonly int _maxPageSize;
            private bool _started;
            private bool _ended;

            public LegacyCursor(LegacyAddin addin, int maxPageSize)
            {
                _addin = addin;
                _maxPageSize = maxPageSize;
            }

            public Task<CursorOperation[]> MoveNext(CancellationToken token) => _addin.Call(() =>
            {
                var ops = new List<CursorOperation>();
                if (_ended)
                    return ops.ToArray();
                var legacy = _addin.Legacy;
                try
                {
                    if (!_started)
                    {
                        Check(legacy.CacheStart(), "cache start");
                        _started = true;
                        ops.Add(new CursorOperation(CursorOperationType.Reset));
                    }

                    var records = 0;
                    while (_maxPageSize <= 0 || records < _maxPageSize)
                    {
                        token.ThrowIfCancellationRequested();
                        var result = Check(legacy.CacheRecord(), "cache");
                        if (result.get_Value("Eof", "").ToString() == "1")
                        {
                            _ended = true;
                            legacy.CacheStop();
                            break;
                        }

                        ops.Add(new CursorOperation(CursorOperationType.Add, _addin.ToRecord(result, null)));
                        records++;
                    }
                }
                catch (Exception)
                {
                    _ended = true;
                    if (_started)
                        legacy.CacheStop();
                    throw;
                }

                return ops.ToArray();
            });
        }
    }
}
