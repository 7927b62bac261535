namespace Addins.SugarCrmData
{
   /// <summary>A Sugar record type searched by the add-in: its module key, table and the fields asked for.</summary>
   internal class Module
   {
      public string Label { get; set; }

      public string Key { get; set; }

      public string Table { get; set; }

      /// <summary>The field (or space-separated fields) giving the company name.</summary>
      public string CompanyNameField { get; set; }

      /// <summary>The field (or space-separated fields) giving the contact name.</summary>
      public string ContactNameField { get; set; }

      public SugarCrmSoap.field[] Fields { get; set; }
   }
}

namespace Addins.SugarCrmSoap
{
   /// <summary>A Sugar module field: name, type ("phone" fields are matched against a caller's number) and label.</summary>
   public class field
   {
      public string name { get; set; }

      public string type { get; set; }

      public string label { get; set; }
   }
}
