/*
 * Exposes the add-in host over HTTP so outside applications can list and search CRM address books,
 * control calls, read or set the hook state, open windows and obtain session tokens. Every request
 * first goes through OnBeforeRequest, which checks the Api feature licence and then, depending on
 * branding switches, an ApplicationId header and a Token header. A client is expected to call
 * Register, then Login, then other routes carrying both headers. Handlers read form-encoded
 * bodies, pass the work to IAddinHost or the add-in's Device, and answer with JSON or an empty
 * 204. The call-control routes all share CallAction.
 */
using Addin.Api.Exceptions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using IXRIRIX.AddinHost;
using IXRIRIX.Common;
using IXRIRIX.Common.Attributes;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensibility.WebServer;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Utils;
using UC.Domain.Blobs;
using UC.Domain.Models;
using UC.Domain.Utils;

namespace Addin.Api
{
    /// <summary>
    /// Routes are declared per method through WebApiRoute patterns and HTTP verbs, relative to the
    /// baseRoute given to the base class. Call-state updates go to the add-in's Device; everything
    /// else goes to the host.
    /// </summary>
    public class ApiV1Controller : WebApiController
    {
        private readonly BaseApiAddin _addin;
        private readonly IAddinHost _addinHost;

        /// <summary>
        /// CRM add-ins whose full type name appears in ApiExcludeCrmAddins are hidden, compared
        /// case-insensitively. The exclusion set is rebuilt from branding on each get, and the
        /// Where is lazy, so filtering happens when callers enumerate the result.
        /// </summary>
        private IEnumerable<CrmAddinModel> CrmAddinsWithoutProtected
        {
            get
            {
                HashSet<string> protd = Branding.Addin.ApiExcludeCrmAddins.Value.ToSet(StringComparer.OrdinalIgnoreCase);

                return _addinHost.CrmAddins.Where(w => !protd.Contains(w.Type.TypeFullName));
            }
        }

        public ApiV1Controller(string baseRoute, BaseApiAddin addin, IAddinHost addinHost) : base(baseRoute)
        {
            _addin = addin;
            _addinHost = addinHost;
        }

        /// <summary>
        /// Returning null lets the request go on to its handler, and every rejection is thrown as
        /// an HttpResponseException carrying its status code. The licence check always runs first,
        /// then the ApplicationId check, then the Token check.
        /// </summary>
        protected override Task<PreparedHttpResponse?> OnBeforeRequest(PreparedHttpRequest request)
        {
            if (!_addinHost.CheckFeature(ControlledFeature.Api))
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden, "Not licensed");
            }

            if (Branding.Addin.ApiRequireApplicationId.Value)
            {
                // Only the last path segment is compared, ignoring case. Returning here also skips
                // the token block below, so Register needs neither an ApplicationId nor a token.
                if (request.Path.Split('/').Last().Equals(nameof(Register), StringComparison.OrdinalIgnoreCase))
                {
                    return Task.FromResult<PreparedHttpResponse?>(null);
                }

                string? value = request.Headers.GetValueOrDefault("ApplicationId");

                // TryParse also fails on a null value, so a missing header and a malformed one get
                // the same 401.
                if (!Guid.TryParse(value, out _))
                {
                    throw new HttpResponseException(HttpStatusCode.Unauthorized, "ApplicationId header is missing/invalid");
                }

                // A whitelisted ID returns at once, which skips the registration lookup and also
                // the token check below.
                if (Branding.Addin.ApiWhitelist.Value.Contains(value, StringComparer.OrdinalIgnoreCase))
                {
                    return Task.FromResult<PreparedHttpResponse?>(null);
                }

                // Guid.Parse cannot fail here because TryParse already accepted the value.
                // Preferences are loaded again on every request, so a registration saved by
                // Register counts on the next call.
                Preferences.AllowedApplication? app = Preferences.Load().Applications.GetValueOrDefault(Guid.Parse(value));

                if (app == null)
                {
                    throw new HttpResponseException(HttpStatusCode.Unauthorized, $"Call {nameof(Register)} first!");
                }

                if (!app.Enabled)
                {
                    throw new HttpResponseException(HttpStatusCode.Unauthorized, "The app is disabled!");
                }
            }

            if (Branding.Addin.ApiRequireLoginBoolean.Value)
            {
                // Login still has to pass the ApplicationId check above when that check is
                // switched on; only the token is waived.
                if (request.Path.Split('/').Last().Equals(nameof(Login), StringComparison.OrdinalIgnoreCase))
                {
                    return Task.FromResult<PreparedHttpResponse?>(null);
                }

                string value = request.Headers.GetValueOrDefault("Token").ThrowIfNull(() => new HttpResponseException(HttpStatusCode.Unauthorized, "Token header is missing"));

                // TokenKeeper decides validity, for example whether the token was issued and has
                // not expired.
                if (!Shared.TokenKeeper.Check(value))
                {
                    throw new HttpResponseException(HttpStatusCode.Unauthorized, "Token is invalid");
                }
            }

            return Task.FromResult<PreparedHttpResponse?>(null);
        }

        /// <summary>
        /// Registering is idempotent. A whitelisted ID or an ID that is already stored gets 204
        /// without any prompt. A new ID triggers a Yes/No dialog for the local user, and the
        /// application is stored as enabled unless the answer is No. A malformed id makes
        /// Guid.Parse throw instead of producing a missing-parameter error.
        /// </summary>
        [WebApiRoute("Register$", "POST")]
        public async Task<PreparedHttpResponse> Register(PreparedHttpRequest rq)
        {
            NameValueCollection rqf = rq.GetBodyAsFormData();

            Guid id = Guid.Parse(rqf["id"].ThrowIfNull(() => new MandatoryParameterMissingException("id")));
            string name = rqf["name"].ThrowIfNull(() => new MandatoryParameterMissingException("name"));

            if (Branding.Addin.ApiWhitelist.Value.Contains(id.ToString(), StringComparer.OrdinalIgnoreCase))
            {
                return PreparedHttpResponse.Empty(HttpStatusCode.NoContent);
            }

            Preferences p = Preferences.Load();

            // An existing entry is left unchanged even when it is disabled, so registering again
            // does not re-enable an application.
            if (p.Applications.ContainsKey(id))
            {
                return PreparedHttpResponse.Empty(HttpStatusCode.NoContent);
            }

            if (await Platform.Current.ShowQuestionDialog("Api", $"Do you want to authorize the app: {name}?", DialogStyle.YesNo) == DialogResult.No)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden, "The user has declined!");
            }

            // Any dialog result other than No reaches this point. The indexer adds the entry, and
            // Save persists it for the lookups in OnBeforeRequest.
            p.Applications[id] = new Preferences.AllowedApplication { Enabled = true, Id = id, Name = name };

            p.Save();

            return PreparedHttpResponse.Empty(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// The submitted User must equal the host's UserId under ordinal, case-sensitive string
        /// comparison. The response holds the new token, its expiry as Unix seconds, and the API
        /// base taken from the request URI by stripping a trailing "Login", for example
        /// .../v1/Login becomes .../v1/.
        /// </summary>
        [WebApiRoute("Login$", "POST")]
        public async Task<PreparedHttpResponse> Login(PreparedHttpRequest rq)
        {
            string user = rq.GetBodyAsFormData()["User"].ThrowIfNull(() => new MandatoryParameterMissingException("User"));

            if (!_addinHost.UserProfile.UserId.Equals(user))
            {
                throw new HttpResponseException(HttpStatusCode.BadRequest, "Invalid user");
            }

            KeyValuePair<string, DateTime> res = Shared.TokenKeeper.Issue();

            return PreparedHttpResponse.Json(new
            {
                Token = res.Key,
                Until = res.Value.DateTimeToUnixTimestampSeconds(),
                Api = rq.Uri.ToString().StripSuffix(nameof(Login), StringComparison.OrdinalIgnoreCase)
            }, HttpStatusCode.OK, Shared.SerializerSettings);
        }

        /// <summary>
        /// The token comes from the header, not the body. When ApiRequireLoginBoolean is on,
        /// OnBeforeRequest has already required it to be valid. A null result from TryRefresh is
        /// turned into a 400.
        /// </summary>
        [WebApiRoute("RefreshToken", "POST")]
        public async Task<PreparedHttpResponse> RefreshToken(PreparedHttpRequest rq)
        {
            string token = rq.Headers["Token"];

            KeyValuePair<string, DateTime>? res = Shared.TokenKeeper.TryRefresh(token);

            if (!res.HasValue)
            {
                throw new HttpResponseException(HttpStatusCode.BadRequest, "Invalid token");
            }

            return PreparedHttpResponse.Json(new { Token = res.Value.Key, Until = res.Value.Value.DateTimeToUnixTimestampSeconds() }, HttpStatusCode.OK, Shared.SerializerSettings);
        }
        /// <summary>
        /// The call id is the last path segment, which the route limits to letters, digits, dots
        /// and hyphens. DELETE removes the call. POST requires a state that parses as a CallState
        /// name, while the party fields are optional and may reach UpdateCall as null.
        /// </summary>
        [WebApiRoute(@"Call\/[a-zA-Z0-9.-]+$", "POST", "DELETE")]
        public Task<PreparedHttpResponse> UpdateOrDeleteCall(PreparedHttpRequest rq)
        {
            string id = rq.Path.Split('/').Last();

            if (rq.Method == "DELETE")
            {
                _addin.Device.RemoveCall(id);
            }
            else
            {
                NameValueCollection frm = rq.GetBodyAsFormData();
                CallState state = frm["state"].ThrowIfNull(() => new MandatoryParameterMissingException("state")).ToEnum<CallState>();
                string? callerTel = frm["callerTel"];
                string? callerName = frm["callerName"];
                string? calledTel = frm["calledTel"];
                string? calledName = frm["calledName"];

                _addin.Device.UpdateCall(id, state, callerTel, callerName, calledTel, calledName);
            }

            return Task.FromResult(PreparedHttpResponse.Empty(HttpStatusCode.NoContent));
        }

        /// <summary>
        /// The 204 is produced only after the host's Unload task completes.
        /// </summary>
        [WebApiRoute("Unload", "POST")]
        public async Task<PreparedHttpResponse> Unload(PreparedHttpRequest rq)
        {
            await _addinHost.Unload();

            return PreparedHttpResponse.Empty(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// The "window" form value is passed to ShowView as a tab title.
        /// </summary>
        [WebApiRoute("ShowWindow", "POST")]
        public async Task<PreparedHttpResponse> Show(PreparedHttpRequest rq)
        {
            string tabTitle = rq.GetBodyAsFormData()["window"].ThrowIfNull(() => new MandatoryParameterMissingException("window"));

            await _addinHost.ShowView(tabTitle);

            return PreparedHttpResponse.Empty(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Record types are requested from every non-excluded CRM add-in concurrently. Task.WhenAll
        /// returns results in the same order as the add-ins, and SelectMany flattens them into a
        /// single array.
        /// </summary>
        [WebApiRoute("RecordTypes", "GET")]
        public async Task<PreparedHttpResponse> ListRecordTypes(PreparedHttpRequest rq)
        {
            CrmAddressBookRecordTypeModel[][] b = await Task.WhenAll(CrmAddinsWithoutProtected.Select(s => _addinHost.GetRecordTypesForAddin(s)));

            return PreparedHttpResponse.Json(b.SelectMany(s => s).ToArray(), HttpStatusCode.OK, Shared.SerializerSettings);
        }

        /// <summary>
        /// Returns the filtered add-in models themselves, serialized with the shared settings.
        /// </summary>
        [WebApiRoute("AddressBooks", "GET")]
        public async Task<PreparedHttpResponse> ListCrmAddins(PreparedHttpRequest rq)
        {
            return PreparedHttpResponse.Json(
                CrmAddinsWithoutProtected.ToArray(),
                HttpStatusCode.OK, Shared.SerializerSettings);
        }

        /// <summary>
        /// callId acts only as a switch. When it is absent or empty the action runs with a null
        /// source, meaning no call context. When it is present, direction, duration and start
        /// become mandatory and a CallSource is built from them.
        /// </summary>
        [WebApiRoute("DoAction", "POST")]
        public async Task<PreparedHttpResponse> DoAction(PreparedHttpRequest rq)
        {
            NameValueCollection rqf = rq.GetBodyAsFormData();

            string actionId = rqf["actionId"].ThrowIfNull(() => new MandatoryParameterMissingException("actionId"));
            string callId = rqf["callId"];

            ICallSourceModel? source = null;

            if (!callId.IsNullOrEmpty())
            {
                CallDirection direction = rqf["direction"].ThrowIfNull(() => new MandatoryParameterMissingException("direction")).ToEnum<CallDirection>();
                int duration = rqf["duration"].ThrowIfNull(() => new MandatoryParameterMissingException("duration")).To(0);
                // A start without an offset is taken as UTC, and one with an offset is converted
                // to UTC, so 10:00+02:00 is stored as 08:00 UTC.
                DateTime start = DateTime.Parse(rqf["start"].ThrowIfNull(() => new MandatoryParameterMissingException("start")), null, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

                string? callerTel = rqf["callerTel"];
                string? callerName = rqf["callerName"];
                string calledTel = rqf["calledTel"];
                string? calledName = rqf["calledName"];

                // Duration is read as whole seconds. Each ContactModel is keyed by its telephone
                // number, which is also used as the displayed number.
                source = new CallSource
                {
                    Direction = direction,
                    Duration = TimeSpan.FromSeconds(duration),
                    StartTimeUtc = start,
                    CalledContact = new ContactModel(calledTel) { DisplayName = calledName, DisplayTel = calledTel },
                    CallerContact = new ContactModel(callerTel) { DisplayName = callerName, DisplayTel = callerTel }
                };
            }

            await _addinHost.DoCrmAction(actionId, source);

            return PreparedHttpResponse.Empty(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// If count is missing or empty it becomes Int32.MaxValue, which means no limit. A missing
        /// offset becomes 0 because Convert.ToInt32 of a null string returns 0. includePictures
        /// must be "true" or "false" in any case when it is present, otherwise Boolean.Parse
        /// throws.
        /// </summary>
        [WebApiRoute("SearchPeers$", "POST")]
        public async Task<PreparedHttpResponse> SearchPeers(PreparedHttpRequest rq)
        {
            NameValueCollection rqf = rq.GetBodyAsFormData();

            string query = rqf["query"];
            string? what = rqf["what"];
            string? where = rqf["where"];
            int count = rqf["count"].If(f => f.IsNullOrEmpty(), s => Int32.MaxValue, Convert.ToInt32);
            int offset = Convert.ToInt32(rqf["offset"]);
            bool pictures = rqf["includePictures"].If(f => f.IsNullOrEmpty(), s => false, Boolean.Parse);

            SearchParametersModel pars = new SearchParametersModel(query, what, where)
            {
                Count = count,
                Offset = offset,
                WithPictures = pictures
            };

            return PreparedHttpResponse.Json(await _addinHost.SearchPeers(pars), HttpStatusCode.OK, Shared.SerializerSettings);
        }

        /// <summary>
        /// Parameters are parsed the same way as in SearchPeers, plus an optional addinId that is
        /// passed to SearchCrm and includeActivities. includeActivities does not go into the search
        /// parameters; it only affects which actions are configured for the results.
        /// </summary>
        [WebApiRoute("Search$", "POST")]
        public async Task<PreparedHttpResponse> Search(PreparedHttpRequest rq)
        {
            NameValueCollection rqf = rq.GetBodyAsFormData();

            string query = rqf["query"];
            string? what = rqf["what"];
            string? where = rqf["where"];
            int count = rqf["count"].If(f => f.IsNullOrEmpty(), s => Int32.MaxValue, Convert.ToInt32);
            int offset = Convert.ToInt32(rqf["offset"]);
            string? addinId = rqf["addinId"];
            bool pictures = rqf["includePictures"].If(f => f.IsNullOrEmpty(), s => false, Boolean.Parse);
            bool activities = rqf["includeActivities"].If(f => f.IsNullOrEmpty(), s => false, Boolean.Parse);

            SearchParametersModel pars = new SearchParametersModel(query, what, where)
            {
                Count = count,
                Offset = offset,
                WithPictures = pictures
            };

            CrmAddinSearchResultModel[] res = await _addinHost.SearchCrm(pars, addinId);
            HashSet<string> exclude = Branding.Addin.ApiExcludeCrmAddins.Value.ToSet(StringComparer.OrdinalIgnoreCase);
            ConfigurationBlob cfg = _addinHost.Configuration;

            // Results from excluded add-ins are dropped, and the Any test skips the lookup when
            // nothing is excluded. Each result is rebuilt with the same add-in and exception, so
            // an add-in's search error still reaches the client, but every record's actions are
            // recomputed.
            return PreparedHttpResponse.Json(res
                .Where(w => !exclude.Any() || !exclude.Contains(w.Addin.Type.TypeFullName))
                    .Select(s => new CrmAddinSearchResultModel(
                        s.Addin,
                        s.Records.Select(z => z.ChangeActions(f =>
                        {
                            // ConfigureActions calls back once per action with a flag. Only
                            // actions flagged true are kept, and they are given icons when
                            // pictures were requested. The configuration and the activities switch
                            // decide the flags.
                            List<CrmAddinActionModel> result = new List<CrmAddinActionModel>();

                            CrmActionUtils.ConfigureActions(f, (actionModel, b) =>
                            {
                                if (b)
                                {
                                    result.Add(pictures ? actionModel.WithIcon() : actionModel);
                                }
                            }, cfg, activities);

                            return result;
                        })).ToArray(), s.Exception)).ToArray(), HttpStatusCode.OK, Shared.SerializerSettings);
        }

        /// <summary>
        /// Serializes the host's OwnerContactExt unchanged.
        /// </summary>
        [WebApiRoute("OwnerContact", "GET")]
        public Task<PreparedHttpResponse> GetOwnerContact(PreparedHttpRequest rq)
        {
            return Task.FromResult(PreparedHttpResponse.Json(_addinHost.OwnerContactExt, HttpStatusCode.OK, Shared.SerializerSettings));
        }

        /// <summary>
        /// GET reports the current hook state. POST requires a hookState value that parses as a
        /// HookState name and assigns it to the host.
        /// </summary>
        [WebApiRoute("HookState$", "GET", "POST")]
        public Task<PreparedHttpResponse> UpdateHookState(PreparedHttpRequest rq)
        {
            if (rq.Method == "GET")
            {
                return Task.FromResult(PreparedHttpResponse.Json(new { hookState = _addinHost.HookState }, HttpStatusCode.OK, Shared.SerializerSettings));
            }

            HookState hs = rq.GetBodyAsFormData()["hookState"].ThrowIfNull(() => new MandatoryParameterMissingException("hookState")).ToEnum<HookState>();

            _addinHost.HookState = hs;

            return Task.FromResult(PreparedHttpResponse.Empty(HttpStatusCode.NoContent));
        }

        /// <summary>
        /// Uses the name-based ThrowIfNull overload rather than MandatoryParameterMissingException,
        /// and returns whatever the host's MakeCall produces as JSON.
        /// </summary>
        [WebApiRoute("MakeCall", "POST")]
        public async Task<PreparedHttpResponse> MakeCall(PreparedHttpRequest rq)
        {
            string? destination = rq.GetBodyAsFormData()["destination"];
            destination.ThrowIfNull(nameof(destination));

            return PreparedHttpResponse.Json(await _addinHost.MakeCall(destination), HttpStatusCode.OK, Shared.SerializerSettings);
        }

        /// <summary>
        /// Echoes the id back, or null when it is absent.
        /// </summary>
        [WebApiRoute("Ping", "POST")]
        public Task<PreparedHttpResponse> Ping(PreparedHttpRequest rq)
        {
            string? id = rq.GetBodyAsFormData()["id"];

            return Task.FromResult(PreparedHttpResponse.Json(new { id }, HttpStatusCode.OK, Shared.SerializerSettings));
        }

        [WebApiRoute("Version", "GET")]
        public async Task<PreparedHttpResponse> Version(PreparedHttpRequest rq)
        {
            return PreparedHttpResponse.Json(await _addinHost.GetVersion(), HttpStatusCode.OK, Shared.SerializerSettings);
        }

        /// <summary>
        /// Returns local time serialized with default settings instead of the shared ones.
        /// </summary>
        [WebApiRoute("Now", "GET")]
        public Task<PreparedHttpResponse> Now(PreparedHttpRequest rq)
        {
            return Task.FromResult(PreparedHttpResponse.Json(new { now = DateTime.Now }, HttpStatusCode.OK, (JsonSerializerSettings?)null));
        }

        /// <summary>
        /// Always throws, so the response is whatever the surrounding error handling produces for
        /// an unhandled exception.
        /// </summary>
        [WebApiRoute("Error", "GET")]
        public PreparedHttpResponse Error(PreparedHttpRequest rq)
        {
            throw new Exception($"This error was thrown at {DateTime.Now}.");
        }

        /// <summary>
        /// Requires a destination in the same way MakeCall does and answers 204 once the host
        /// finishes the pickup.
        /// </summary>
        [WebApiRoute("Pickup", "POST")]
        public async Task<PreparedHttpResponse> Pickup(PreparedHttpRequest rq)
        {
            string? destination = rq.GetBodyAsFormData()["destination"];
            destination.ThrowIfNull(nameof(destination));

            await _addinHost.Pickup(destination);

            return PreparedHttpResponse.Empty(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Each of the following routes maps to one CallAction value. Hangup maps to Drop and
        /// TransferConsult maps to SupervisedTransfer.
        /// </summary>
        [WebApiRoute("Answer", "POST")]
        public Task<PreparedHttpResponse> Answer(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.Answer, rq);

        [WebApiRoute("Hangup", "POST")]
        public Task<PreparedHttpResponse> Hangup(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.Drop, rq);

        [WebApiRoute("Hold", "POST")]
        public Task<PreparedHttpResponse> Hold(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.Hold, rq);

        [WebApiRoute("Unhold", "POST")]
        public Task<PreparedHttpResponse> Unhold(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.Unhold, rq);

        [WebApiRoute("Deflect", "POST")]
        public Task<PreparedHttpResponse> Deflect(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.Deflect, rq);

        [WebApiRoute("TransferBlind", "POST")]
        public Task<PreparedHttpResponse> TransferBlind(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.BlindTransfer, rq);

        [WebApiRoute("TransferConsult", "POST")]
        public Task<PreparedHttpResponse> TransferConsult(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.SupervisedTransfer, rq);

        [WebApiRoute("SendDtmf", "POST")]
        public Task<PreparedHttpResponse> SendDtmf(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.SendDtmf, rq);

        [WebApiRoute("TransferCancel", "POST")]
        public Task<PreparedHttpResponse> TransferCancel(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.CancelTransfer, rq);

        [WebApiRoute("TransferComplete", "POST")]
        public Task<PreparedHttpResponse> TransferComplete(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.CompleteTransfer, rq);

        [WebApiRoute("ConferenceComplete", "POST")]
        public Task<PreparedHttpResponse> ConferenceComplete(PreparedHttpRequest rq) => CallAction(IXRIRIX.Common.CallAction.CompleteConference, rq);

        /// <summary>
        /// Every call action requires callId. Transfer and deflect actions also require a
        /// destination, and SendDtmf carries its dtmf digits in the same destination argument. All
        /// other actions pass null.
        /// </summary>
        private async Task<PreparedHttpResponse> CallAction(CallAction action, PreparedHttpRequest rq)
        {
            NameValueCollection rqf = rq.GetBodyAsFormData();
            string? callId = rqf["callId"];

            callId.ThrowIfNull(() => new MandatoryParameterMissingException("callId"));

            string? destination = null;

            switch (action)
            {
                case IXRIRIX.Common.CallAction.OriginateTransfer:
                case IXRIRIX.Common.CallAction.BlindTransfer:
                case IXRIRIX.Common.CallAction.SupervisedTransfer:
                case IXRIRIX.Common.CallAction.Deflect:
                    destination = rqf["destination"].ThrowIfNull(() => new MandatoryParameterMissingException("destination"));
                    break;

                case IXRIRIX.Common.CallAction.SendDtmf:
                    destination = rqf["dtmf"].ThrowIfNull(() => new MandatoryParameterMissingException("dtmf"));
                    break;
            }

            // The host carries out the action, and a failure surfaces as an exception rather than
            // as an error in the 204 response.
            await _addinHost.DoCallAction(action, callId, destination);

            return PreparedHttpResponse.Empty(HttpStatusCode.NoContent);
        }
    }
}
