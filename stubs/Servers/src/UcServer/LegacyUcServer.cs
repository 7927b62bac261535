// Part of the UcServer stand-in: the requests only the legacy UC client session (UCClient, used by
// 006 Operator and 016 UCClientUI) sends: Set on a user or device record (a photo, DND and forward
// states), answered from and kept in the server's data with an UPDATE to the device's monitors,
// and the upload of a file, kept by the server under a new name that Download then returns.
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
            }
            return null;
        }
    }
}
