/*
 * Builds contact records for the host as dbPacket trees. Contact and Address hold no field values
 * of their own. Their getters read from Packet, and their setters write to it. Each PacketList
 * writes every item added to it into the owner's packet, through a closure given at construction.
 * An address's packet joins a contact only when the address is added to the contact's Addresses
 * list.
 */
using System.Collections.Generic;
using UCClient;

namespace ContactHelper
{
    public enum ContactTypes
    {
        Contact,
        Company,
    }

    /// <summary>The names of the telephone entries of a contact packet (Telephone\Name).</summary>
    public static class TelephoneNames
    {
        public const string Phone = "Phone";
        public const string Mobile = "Mobile";
        public const string Work = "Work";
        public const string Home = "Home";
        public const string Fax = "Fax";
    }

    public class TelephoneNumber
    {
        public TelephoneNumber(string type, string number)
        {
            Type = type;
            Number = number;
        }

        public string Type { get; }

        public string Number { get; }
    }

    /// <summary>
    /// A contact as the host reads it: the fields are kept in Packet (Id, OriginalId, ContactName,
    /// CompanyName, ContactType, Web, Email…, Telephone\{type}, Address\{Business|Home}\…), and
    /// every setter and Add writes straight into it.
    /// </summary>
    public class Contact
    {
        public Contact()
        {
            Packet = new dbPacket("Contact");
            // The address's own packet is appended under the contact's "Address" sub-packet, so
            // its Town or Street lines set later still show in the contact.
            Addresses = new PacketList<Address>(a => Packet.get_SubPacket("Address").Append(a.Packet));
            // Each address becomes its own "Email" packet directly under the contact, so several
            // packets share that name.
            Emails = new PacketList<string>(e => Packet.Append(new dbPacket("Email", e)));
            // The number is stored under the "Telephone" sub-packet, with the type as its name: a
            // Mobile number ends up at Telephone\Mobile.
            Telephones = new PacketList<TelephoneNumber>(t => Packet.get_SubPacket("Telephone").Append(new dbPacket(t.Type, t.Number)));
        }

        public dbPacket Packet { get; }

        public string Id { get => Get("Id"); set => Packet["Id"] = value; }

        public string OriginalId { get => Get("OriginalId"); set => Packet["OriginalId"] = value; }

        public string ContactName { get => Get("ContactName"); set => Packet["ContactName"] = value; }

        public string CompanyName { get => Get("CompanyName"); set => Packet["CompanyName"] = value; }

        public string Web { get => Get("Web"); set => Packet["Web"] = value; }

        public ContactTypes ContactType
        {
            // Any value other than "Company" reads as Contact, and so does a missing one.
            get => Get("ContactType") == nameof(ContactTypes.Company) ? ContactTypes.Company : ContactTypes.Contact;
            set => Packet["ContactType"] = value.ToString();
        }

        public PacketList<Address> Addresses { get; }

        public PacketList<string> Emails { get; }

        public PacketList<TelephoneNumber> Telephones { get; }

        /// <summary>
        /// A missing key reads as "", never null.
        /// </summary>
        private string Get(string key) => Packet.get_Value(key, "").ToString();
    }

    /// <summary>An address of a contact; empty parts are left out of its packet.</summary>
    public class Address
    {
        public Address() : this("Business")
        {
        }

        public Address(string type)
        {
            Packet = new dbPacket(type);
            // The closure runs after base.Add, so Count already includes the new line. The first
            // line is stored as "Street", the second as "Street2" and the third as "Street3".
            Street = new PacketList<string>(s => Packet.Append(new dbPacket(Street.Count == 1 ? "Street" : "Street" + Street.Count, s)));
        }

        public dbPacket Packet { get; }

        /// <summary>The street lines: Street, Street2, Street3…</summary>
        public PacketList<string> Street { get; }

        public void AddStreet(string line) => Street.Add(line);

        public string Town { get => Get("Town"); set => Set("Town", value); }

        public string County { get => Get("County"); set => Set("County", value); }

        public string PostalCode { get => Get("PostalCode"); set => Set("PostalCode", value); }

        public string Country { get => Get("Country"); set => Set("Country", value); }

        private string Get(string key) => Packet.get_Value(key, "").ToString();

        private void Set(string key, string value)
        {
            // A null or empty value removes an existing entry instead of storing it empty.
            if (!string.IsNullOrEmpty(value))
                Packet[key] = value;
            else if (Packet.HasSubPacket(key))
                Packet.get_SubPacket(key, false).RemoveFromParent();
        }
    }

    /// <summary>A list whose Add also writes the item into the owner's packet.</summary>
    public class PacketList<T> : List<T>
    {
        private readonly System.Action<T> write;

        internal PacketList(System.Action<T> write) => this.write = write;

        /// <summary>
        /// This hides List.Add. Only calls made through a PacketList reference write to the packet;
        /// AddRange, Insert or Add through a List&lt;T&gt; reference change the list alone.
        /// </summary>
        public new void Add(T item)
        {
            // The item goes into the list before write runs, because Address's street naming
            // counts the list inside write.
            base.Add(item);
            write(item);
        }
    }
}
