using System.Linq;

namespace IXRIRIX.Common.Contacts
{
    public enum InternalContactType
    {
        User,
        Device,
    }

    /// <summary>What a device knows of a party: number, name, id and, for colleagues, the internal details.</summary>
    public class ContactInfo
    {
        public ContactInfo()
        {
        }

        public ContactInfo(string tel, string name = null, string id = null, InternalContactInfo internalInfo = null)
        {
            Tel = tel;
            DisplayName = name;
            Id = id;
            InternalInfo = internalInfo;
        }

        public string Tel { get; set; }
        public string DisplayName { get; set; }
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public InternalContactInfo InternalInfo { get; set; }

        public class InternalContactInfo
        {
            public string Email { get; set; }
            public string Department { get; set; }
            public string Ddi { get; set; }
            public string Location { get; set; }
            public string GroupId { get; set; }
            public InternalContactType Type { get; set; }
        }
    }

    /// <summary>A party of a call or the owner of a device.</summary>
    public class Contact
    {
        protected Contact(ContactInfo info)
        {
            Id = info.Id;
            Tel = info.Tel ?? "";
            FirstName = info.FirstName;
            LastName = info.LastName;
            DisplayName = !string.IsNullOrEmpty(info.DisplayName)
                ? info.DisplayName
                : string.Join(" ", new[] { info.FirstName, info.LastName }.Where(s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>An InternalContact when the info carries internal details, else a plain contact.</summary>
        public static Contact Create(ContactInfo info) =>
            info.InternalInfo != null ? new InternalContact(info) : new Contact(info);

        public string Id { get; }
        public string Tel { get; }
        public string DisplayName { get; }
        public string FirstName { get; }
        public string LastName { get; }

        /// <summary>The number as shown; the number itself when no other form is known.</summary>
        public string DisplayTel => Tel;

        /// <summary>The number as dialled: the digits, a leading plus and the * and # keys.</summary>
        public string DialString => new string(Tel.Where((c, i) => char.IsDigit(c) || c == '*' || c == '#' || (c == '+' && i == 0)).ToArray());

        public bool IsEmpty => Tel.Length == 0 && string.IsNullOrEmpty(DisplayName);

        public override string ToString() => string.IsNullOrEmpty(DisplayName) ? Tel : $"{DisplayName} <{Tel}>";
    }

    /// <summary>A colleague: a user or a device of the same phone system.</summary>
    public class InternalContact : Contact
    {
        internal InternalContact(ContactInfo info) : base(info)
        {
            var i = info.InternalInfo;
            Type = i.Type;
            Email = i.Email;
            Department = i.Department;
            Ddi = i.Ddi;
            Location = i.Location;
            GroupId = i.GroupId;
        }

        public InternalContactType Type { get; }
        public string Email { get; }
        public string Department { get; }
        public string Ddi { get; }
        public string Location { get; }
        public string GroupId { get; }
    }
}
