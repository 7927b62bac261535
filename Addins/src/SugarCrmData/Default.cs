/*
 * Holds the built-in field lists for five record kinds and the four module definitions that use
 * them. Each field entry gives a name and, where set, a type tag such as "id", "name", "phone",
 * "email", "address" or "varchar", plus an optional display label. Each Module ties a label and
 * key to a table name and one of these lists. It also names the fields that supply a company name
 * and, as space-separated field names, a contact name.
 */
namespace Addins.SugarCrmData
{
   /// <summary>
   /// All members are static readonly arrays. Readonly fixes only the array references, so the
   /// field and module objects inside stay mutable and are shared by every reader of this class. A
   /// change to one entry shows up everywhere it is used.
   /// </summary>
   internal static class Default
   {
      #region Default Fields
      /// <summary>
      /// The only list here that carries a label on most entries: the name, description,
      /// date_entered and case_number fields are labelled Subject, Body, Sent and Number. The id is
      /// the one entry typed "id".
      /// </summary>
      internal static readonly SugarCrmSoap.field[] CasesFields = new SugarCrmSoap.field[]
      {
         new SugarCrmSoap.field() { name = "id", type = "id" },
         new SugarCrmSoap.field() { name = "name", type = "name", label = "Subject" },
         new SugarCrmSoap.field() { name = "description", label = "Body" },
         new SugarCrmSoap.field() { name = "date_entered", label = "Sent" },
         new SugarCrmSoap.field() { name = "case_number", label = "Number" }
      };

      /// <summary>
      /// Account entries are the only ones that type their address parts as "address", for both
      /// billing and shipping. The name entry is typed "name" and labelled CompanyName, and it is
      /// the same field that the Accounts module uses as its CompanyNameField. The three phone
      /// entries get Fax, Office and Alternate labels.
      /// </summary>
      internal static readonly SugarCrmSoap.field[] AccountsFields = new SugarCrmSoap.field[]
      {
         new SugarCrmSoap.field() { name = "assigned_user_name" },
         new SugarCrmSoap.field() { name = "id" },
         new SugarCrmSoap.field() { name = "name", type = "name", label = "CompanyName" },
         new SugarCrmSoap.field() { name = "description" },
         new SugarCrmSoap.field() { name = "phone_fax", type = "phone", label = "Fax" },
         new SugarCrmSoap.field() { name = "phone_office", type = "phone", label = "Office" },
         new SugarCrmSoap.field() { name = "phone_alternate", type = "phone", label = "Alternate" },
         new SugarCrmSoap.field() { name = "website", label = "Web" },
         new SugarCrmSoap.field() { name = "email1", type = "email" },
         new SugarCrmSoap.field() { name = "parent_name", label = "Parent" },
         new SugarCrmSoap.field() { name = "billing_address_street", type = "address" },
         new SugarCrmSoap.field() { name = "billing_address_city", type = "address" },
         new SugarCrmSoap.field() { name = "billing_address_state", type = "address" },
         new SugarCrmSoap.field() { name = "billing_address_postalcode", type = "address" },
         new SugarCrmSoap.field() { name = "billing_address_country", type = "address" },
         new SugarCrmSoap.field() { name = "shipping_address_street", type = "address" },
         new SugarCrmSoap.field() { name = "shipping_address_city", type = "address" },
         new SugarCrmSoap.field() { name = "shipping_address_state", type = "address" },
         new SugarCrmSoap.field() { name = "shipping_address_postalcode", type = "address" },
         new SugarCrmSoap.field() { name = "shipping_address_country", type = "address" },
      };

      /// <summary>
      /// In this list only first_name and last_name carry the name type, and together they form the
      /// Contacts module's contact name. account_name, which that module uses as its company name,
      /// is typed varchar. Primary and alternate address parts have no type.
      /// </summary>
      internal static readonly SugarCrmSoap.field[] ContactsFields = new SugarCrmSoap.field[]
      {
         new SugarCrmSoap.field() { name = "assigned_user_name" },
         new SugarCrmSoap.field() { name = "id" },
         new SugarCrmSoap.field() { name = "description" },
         new SugarCrmSoap.field() { name = "first_name", type = "name" },
         new SugarCrmSoap.field() { name = "last_name", type = "name" },
         new SugarCrmSoap.field() { name = "department" },
         new SugarCrmSoap.field() { name = "phone_home", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_mobile", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_work", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_other", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_fax", type = "phone" },
         new SugarCrmSoap.field() { name = "email1", type = "email" },
         new SugarCrmSoap.field() { name = "email2", type = "email" },
         new SugarCrmSoap.field() { name = "account_name", type = "varchar" },
         new SugarCrmSoap.field() { name = "primary_address_street" },
         new SugarCrmSoap.field() { name = "primary_address_city" },
         new SugarCrmSoap.field() { name = "primary_address_state" },
         new SugarCrmSoap.field() { name = "primary_address_postalcode" },
         new SugarCrmSoap.field() { name = "primary_address_country" },
         new SugarCrmSoap.field() { name = "alt_address_street" },
         new SugarCrmSoap.field() { name = "alt_address_city" },
         new SugarCrmSoap.field() { name = "alt_address_state" },
         new SugarCrmSoap.field() { name = "alt_address_postalcode" },
         new SugarCrmSoap.field() { name = "alt_address_country" }
      };

      /// <summary>
      /// Employee entries have no assigned_user_name, account_name or email2. Instead they use a
      /// single address_ prefix for the address parts, where postalcode comes after country. They
      /// also add title, employee_status and messenger_id.
      /// </summary>
      internal static readonly SugarCrmSoap.field[] EmployeesFields = new SugarCrmSoap.field[]
      {
         new SugarCrmSoap.field() { name = "id" },
         new SugarCrmSoap.field() { name = "first_name", type = "name" },
         new SugarCrmSoap.field() { name = "last_name", type = "name" },
         new SugarCrmSoap.field() { name = "description" },
         new SugarCrmSoap.field() { name = "title" },
         new SugarCrmSoap.field() { name = "department" },
         new SugarCrmSoap.field() { name = "phone_home", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_mobile", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_work", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_other", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_fax", type = "phone" },
         new SugarCrmSoap.field() { name = "address_street" },
         new SugarCrmSoap.field() { name = "address_city" },
         new SugarCrmSoap.field() { name = "address_state" },
         new SugarCrmSoap.field() { name = "address_country" },
         new SugarCrmSoap.field() { name = "address_postalcode" },
         new SugarCrmSoap.field() { name = "employee_status" },
         new SugarCrmSoap.field() { name = "messenger_id" },
         new SugarCrmSoap.field() { name = "email1", type = "email" }
      };

      /// <summary>
      /// Leads adds salutation and status_description to the contact-style fields. Here
      /// account_name is typed "name", the same as first_name and last_name.
      /// </summary>
      internal static readonly SugarCrmSoap.field[] LeadsFields = new SugarCrmSoap.field[]
      {
         new SugarCrmSoap.field() { name = "assigned_user_name" },
         new SugarCrmSoap.field() { name = "id" },
         new SugarCrmSoap.field() { name = "description" },
         new SugarCrmSoap.field() { name = "salutation" },
         new SugarCrmSoap.field() { name = "first_name", type = "name" },
         new SugarCrmSoap.field() { name = "last_name", type = "name" },
         new SugarCrmSoap.field() { name = "department" },
         new SugarCrmSoap.field() { name = "status_description" },
         new SugarCrmSoap.field() { name = "account_name", type = "name" },
         new SugarCrmSoap.field() { name = "phone_home", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_mobile", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_work", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_other", type = "phone" },
         new SugarCrmSoap.field() { name = "phone_fax", type = "phone" },
         new SugarCrmSoap.field() { name = "email1", type = "email" },
         new SugarCrmSoap.field() { name = "email2", type = "email" },
         new SugarCrmSoap.field() { name = "primary_address_street" },
         new SugarCrmSoap.field() { name = "primary_address_city" },
         new SugarCrmSoap.field() { name = "primary_address_state" },
         new SugarCrmSoap.field() { name = "primary_address_postalcode" },
         new SugarCrmSoap.field() { name = "primary_address_country" },
         new SugarCrmSoap.field() { name = "alt_address_street" },
         new SugarCrmSoap.field() { name = "alt_address_city" },
         new SugarCrmSoap.field() { name = "alt_address_state" },
         new SugarCrmSoap.field() { name = "alt_address_postalcode" },
         new SugarCrmSoap.field() { name = "alt_address_country" }
      };
      #endregion

      /// <summary>
      /// Static readonly fields are initialized in textual order, so this array must stay below the
      /// field lists. If it were moved above them, every Fields property would capture null.
      /// Example: Contacts reads ContactNameField "first_name last_name" as two field names.
      /// Accounts has no contact name, and Employees, which reads the "users" table, has no company
      /// name.
      /// </summary>
      internal static readonly Module[] Modules = new Module[]
      {
         new Module() { Label = "Accounts", Key = "Accounts", Table = "accounts",
             Fields = AccountsFields, CompanyNameField = "name"
         },
         new Module() { Label = "Contacts", Key = "Contacts", Table = "contacts",
             Fields = ContactsFields, ContactNameField = "first_name last_name", CompanyNameField = "account_name"
         },
         new Module() { Label = "Leads", Key = "Leads", Table = "leads",
             Fields = LeadsFields, CompanyNameField = "account_name", ContactNameField = "first_name last_name"
         },
         new Module() { Label = "Employees", Key = "Employees", Table = "users",
             Fields = EmployeesFields, ContactNameField = "first_name last_name"
         }
      };
   }
}
