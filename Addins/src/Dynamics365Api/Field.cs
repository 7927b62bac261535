/*
 * Turns one JSON metadata object into a Field. An object whose FormatName.Value is "Phone" becomes
 * a phone field named by its user-localized display label. The logical name and four
 * query-capability flags are copied from their keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Addins.Dynamics365Api
{
   public class Field
   {
      #region Properties
      public Utility.FieldType FieldType { get; set; }
      public string DynamicsName { get; set; }
      public string UCName { get; set; }
      public bool IsRetrievable { get; set; }
      public bool IsFilterable { get; set; }
      public bool IsSearchable { get; set; }
      public bool IsValidForAdvancedFind { get; set; }
      #endregion
      
      public Field(JObject json)
      {
         if (json != null)
         {
            if ("Phone".Equals((string)json.SelectToken("FormatName.Value")))
            {
               FieldType = Utility.FieldType.Phone;
               UCName = (string)json.SelectToken("DisplayName.UserLocalizedLabel.Label");
            } 
            else
            {
               // Any format other than Phone, including a missing FormatName, ends up here, so the
               // field is typed Email with the fixed name "Email". A null json skips everything
               // and leaves the defaults.
               FieldType = Utility.FieldType.Email;
               UCName = "Email";
            }
            DynamicsName = (string)json["LogicalName"];
            IsRetrievable = (bool)json["IsRetrievable"];
            IsFilterable = (bool)json["IsFilterable"];
            IsSearchable = (bool)json["IsSearchable"];
            IsValidForAdvancedFind = (bool)json.SelectToken("IsValidForAdvancedFind.Value");
         }
      }
   }
}
