// Part of the UcServer stand-in: the requests only the legacy UC client session (UCClient, used by
// 006 Operator and 016 UCClientUI) sends: Set on a user or device record (a photo, DND and forward
// states), answered from and kept in the server's data with an UPDATE to the device's monitors,
// and the upload of a file, kept by the server under a new name that Download then returns.
// Also the address book (Company: the data's companies with their contacts, found by the words of
// their names) and each user's messages (Message: from the data, and one left for each missed call).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace StubServers.UcServer
{
    public partial class UcServerStub
    {
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();

        /// <summary>The files uploaded, by the name the server gave them.</summary>
        public IReadOnlyDictionary<string, byte[]> Files => _files;

        /// <summary>The answer to a legacy request, or null when the request is not one.</summary>
        private XElement Legacy(string command, string entity, XElement rq)
        {
            switch (command)
            {
                case "SET" when entity == "USER" || entity == "DEVICE":
                    var rows = _data.Elements(entity == "USER" ? "User" : "Device").Where(r => r.Attr("Id") == Value(rq, "Filter\\Id")).ToList();
                    if (rows.Count == 0)
                        return Fail("NoData");
                    var values = rq.Elements().FirstOrDefault(e => e.Name.LocalName.Equals("Values", StringComparison.OrdinalIgnoreCase))?.Elements().ToList();
                    if (values == null || values.Count == 0)
                        return Fail("MissingParameter");
                    foreach (var row in rows)
                    {
                        foreach (var v in values)
                            row.SetAttributeValue(v.Name.LocalName, v.Value);
                        var shortName = entity == "USER" ? row.Attr("DeskDevice") : row.Attr("ShortName");
                        var id = _data.Elements("Device").FirstOrDefault(d => d.Attr("ShortName") == shortName)?.Attr("Id");
                        foreach (var s in _sessions)
                            foreach (var m in s.Monitors.Where(m => m.Value.Entity == "DEVICE" && m.Value.Key == shortName).ToList())
                                s.Send(Event(m.Key, "UPDATE", id, new XElement("Values", values.Select(v => new XElement(v)))));
                    }
                    return Ok(new XElement("Count", rows.Count));
                case "UPLOAD":
                    byte[] data;
                    try
                    {
                        data = Convert.FromBase64String(Value(rq, "Data"));
                    }
                    catch (FormatException)
                    {
                        return Fail("DataError");
                    }
                    var name = NewId() + "_" + Value(rq, "Filename");
                    _files[name] = data;
                    return Ok(new XElement("Filename", name));
                case "DOWNLOAD" when _files.TryGetValue(Value(rq, "Filename"), out var file):
                    return Ok(new XElement("Data", Convert.ToBase64String(file)));
                case "GET" when entity == "COMPANY":
                    var who = Value(rq, "Filter\\CompanyWord\\Who").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    var contacts = _data.Elements("Company").SelectMany(c => c.Elements("Contact").Select(p => CompanyEntity(c, p)))
                        .Where(e => Value(rq, "Filter\\Id").Length > 0 ? Value(e, "Id") == Value(rq, "Filter\\Id")
                            : who.All(w => (Value(e, "Contact") + " " + Value(e, "Company")).Split(' ').Any(x => x.StartsWith(w, StringComparison.OrdinalIgnoreCase))));
                    return Ok(new XElement("Entities", contacts.OrderBy(e => Value(e, "DisplayName"))));
                case "GET" when entity == "MESSAGE":
                    var word = Value(rq, "Filter\\Word");
                    return Ok(new XElement("Entities", _data.Elements("Message").Where(m => m.Attr("UserId") == Value(rq, "Filter\\UserId")
                        && (m.Attr("FromName") + " " + m.Attr("Text")).IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0).Reverse().Select(Entity)));
            }
            return null;
        }

        /// <summary>A contact of a company as a Company record; the contact's own values come before the company's.</summary>
        private static XElement CompanyEntity(XElement company, XElement contact)
        {
            string A(string name) => contact.Attr(name).Length > 0 ? contact.Attr(name) : company.Attr(name);
            XElement[] Fields(params string[] names) => names.Select(n => new XElement(n, A(n))).ToArray();
            return new XElement("Entity", Fields("Id", "Contact", "Company", "Type", "Email", "Web", "Notes"),
                new XElement("DisplayName", A("Contact").Length > 0 ? A("Contact") : A("Company")),
                new XElement("Telephone", Fields("Phone1", "Phone2", "Phone3")),
                new XElement("Address", new XElement("Main", Fields("Street", "Town", "PostalCode"))));
        }

        /// <summary>The user the device belongs to (desk or mobile), or null.</summary>
        private XElement Owner(string shortName) =>
            _data.Elements("User").FirstOrDefault(u => u.Attr("DeskDevice") == shortName || u.Attr("MobileDevice") == shortName);

        /// <summary>"1" while the owner of the device has messages.</summary>
        private string MessageState(string shortName) =>
            _data.Elements("Message").Any(m => m.Attr("UserId") == Owner(shortName)?.Attr("Id")) ? "1" : "0";

        /// <summary>Leaves the owner of an extension a message about the incoming call it did not answer.</summary>
        private void LeaveMissedCallMessage(Conn missed)
        {
            var user = Owner(missed.Tel);
            var from = missed.Other;
            if (user == null || from == null)
                return;
            _data.Add(new XElement("Message", new XAttribute("Id", Guid.NewGuid().ToString("N")), new XAttribute("UserId", user.Attr("Id")),
                new XAttribute("FromTel", from.Tel), new XAttribute("FromName", from.Name),
                new XAttribute("Time", DateTime.Now.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture)),
                new XAttribute("Text", "Missed call from " + (from.Name.Length > 0 ? from.Name + " (" + from.Tel + ")" : from.Tel))));
        }
    }
}
