/*
 * Turns SearchParameters into a dictionary of search criteria. The query always becomes a
 * wildcarded extension criterion with OR mode set. A telephone number adds a wildcarded number
 * criterion and takes precedence; without one, name and email criteria are added instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Core;

namespace Device.Xsi.Extensions
{
    public static class SearchParametersExtensions
    {
        public static Dictionary<string, string> ToXsiFilter(this SearchParameters p)
        {
            var ret = new Dictionary<string, string>();

            ret["extension"] = p.Query.SurroundWith("*");
            ret["searchCriteriaModeOr"] = bool.TrueString;

            if (p.TelephoneNumber != null)
            {
                ret["number"] = p.TelephoneNumber.DialString.SurroundWith("*");
            }
            else
            {
                if (p.Names?.Any() == true)
                {
                    // The longest name wins. OrderBy is stable, so among equal lengths the last
                    // one listed is taken; e.g. {"Li", "Bo"} gives "Bo".
                    var name = p.Names.OrderBy(o => o.Length).Last();

                    name = name.Replace("/", @"\/");

                    // Both name keys get the same value: the escaped name, given an empty prefix
                    // and a "*" suffix, followed by "/i".
                    ret["firstName"] = name.SurroundWith(string.Empty, "*") + "/i";
                    ret["lastName"] = name.SurroundWith(string.Empty, "*") + "/i";

                }

                if(!p.EmailAddress.IsNullOrEmpty())
                {
                    ret["emailAddress"] = p.EmailAddress;
                }

                ret["searchCriteriaModeOr"] = bool.TrueString;
            }

            return ret;
        }

    }
}
