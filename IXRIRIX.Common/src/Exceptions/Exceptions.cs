using System;
using System.Collections.Generic;
using System.Net;

namespace IXRIRIX.Common.Exceptions
{
    /// <summary>
    /// The server refused the credentials or the account: retrying with the same ones won't help.
    /// </summary>
    public class AuthoritiveFailureException : Exception
    {
        public enum FailureType
        {
            None,
            Unknown,
            AuthFailure,
            Unauthorized,
            UserPassFailure,
            ResourceNotFound,
            Invalid,
            Permissions,
            Failed,
        }

        public AuthoritiveFailureException(FailureType failure, Exception inner = null)
            : base("Authoritive failure: " + failure, inner)
        {
            Failure = failure;
        }

        public FailureType Failure { get; }
    }

    /// <summary>An error whose message is meant for the user.</summary>
    public class UserFriendlyException : Exception
    {
        public UserFriendlyException(string message, Exception inner = null) : base(message, inner)
        {
        }

        public string Title { get; set; }
    }

    /// <summary>Thrown from a keep-alive round to stop the keep-alive loop for good.</summary>
    public class TerminateKeepAliveException : Exception
    {
        public TerminateKeepAliveException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    /// <summary>An HTTP answer with an error status (or one to send back, in a web API).</summary>
    public class HttpResponseException : Exception
    {
        public HttpResponseException(HttpStatusCode statusCode, string content)
            : base($"HTTP {(int)statusCode} {statusCode}: {content}")
        {
            StatusCode = statusCode;
            Content = content;
        }

        public HttpStatusCode StatusCode { get; }
        public string Content { get; }
    }

    /// <summary>The server moved: the request must go to <see cref="NewUrl"/>.</summary>
    public class RedirectException : Exception
    {
        public RedirectException(string oldUrl, string newUrl) : base($"Redirected from {oldUrl} to {newUrl}")
        {
            OldUrl = oldUrl;
            NewUrl = newUrl;
        }

        public string OldUrl { get; }
        public string NewUrl { get; }
    }

    public static class ExceptionExtensions
    {
        /// <summary>The exception and all its inner ones (aggregates included), depth first.</summary>
        public static IEnumerable<Exception> EnumerateInnerExceptions(this Exception e)
        {
            if (e == null) yield break;
            yield return e;
            if (e is AggregateException ae)
            {
                foreach (var inner in ae.InnerExceptions)
                    foreach (var x in inner.EnumerateInnerExceptions())
                        yield return x;
            }
            else
            {
                foreach (var x in e.InnerException.EnumerateInnerExceptions())
                    yield return x;
            }
        }
    }
}
