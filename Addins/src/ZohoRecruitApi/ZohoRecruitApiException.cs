/*
 * Turns a failed Zoho Recruit web call into an exception carrying the API's status, error code and
 * response headers. CreateFromWebException reads and deserializes the JSON error body; if any step
 * throws, it logs the failure and falls back to a generic instance with empty headers.
 */
using Newtonsoft.Json;
using System;
using System.Net;

namespace Addins.ZohoRecruitApi
{
    internal class ZohoRecruitApiException : Exception
    {
        // Error codes https://www.zoho.com/recruit/developer-guide/common-error-codes.html
        internal const string InvalidToken = "INVALID_TOKEN";
        internal const string AuthenticationFailure = "AUTHENTICATION_FAILURE";
        internal const string UnableToParseDataType = "UNABLE_TO_PARSE_DATA_TYPE";
        internal const string TooManyRequests = "TOO_MANY_REQUESTS";

        /// <summary>
        /// Holds the API error code, comparable with the constants above, or "ERROR" when the body
        /// could not be parsed.
        /// </summary>
        internal string Code { get; private set; }
        internal string Status { get; private set; }
        internal WebHeaderCollection ResponseHeaders { get; private set; }

        #region Construction

        private ZohoRecruitApiException(string status, string code, string message, WebHeaderCollection headers, Exception innerException) : base(message, innerException)
        {
            Status = status;
            Code = code;
            ResponseHeaders = headers;
        }

        private ZohoRecruitApiException(string message, Exception innerException) : base(message, innerException)
        {
            Status = "Unknown";
            Code = "ERROR";
            ResponseHeaders = new WebHeaderCollection();
        }

        internal static ZohoRecruitApiException CreateFromWebException(WebException exception)
        {
            try
            {
                // A WebException without a response has a null Response, so this throws and the
                // catch fallback is used.
                var headers = exception.Response.Headers;
                var details = Utility.GetWebResponseContent(exception.Response);
                // A body that deserializes to null makes the next line throw, which also ends in
                // the fallback.
                var errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(details);
                Utility.DebugLog(
                    "ZohoRecruitApiClient",
                    $"API returned {errorResponse.Status} {errorResponse.Code}: {errorResponse.Message} ({errorResponse.Details})");
                return new ZohoRecruitApiException(errorResponse.Status, errorResponse.Code, errorResponse.Message, headers, exception);
            }
            catch (Exception e)
            {
                Utility.DebugLog("ZohoRecruitApiException", "Failed to parse exception: " + e.ToString());
            }

            // Reached only when parsing failed, because a successful parse returns inside the try.
            return new ZohoRecruitApiException("API failure", exception);
        }

        #endregion
    }
}
