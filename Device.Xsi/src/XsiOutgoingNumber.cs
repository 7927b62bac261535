/*
 * Builds a call center's outgoing numbers from DNIS entries and rejects any entry that has no
 * phone number.
 */
using System;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using Device.Xsi.Client;

namespace Device.Xsi
{
  public class XsiOutgoingNumber : OutgoingNumber
  {
    public ACDDNISInfo Dto { get; }

    /// <summary>
    /// Example: center id "cc1" and name "Sales(Primary)" give the id "cc1_Sales".
    /// </summary>
    public static string CreateId(string callCenterId, string name)
    {
      return callCenterId + "_" + FixName(name);
    }

    public static string FixName(string name)
    {
      // Every occurrence of the marker is removed, so both the id and the display name lose it.
      return name.Replace("(Primary)", string.Empty);
    }

    /// <summary>
    /// Returns false, with res set to null, when the DTO's phone number is null.
    /// </summary>
    public static bool TryParse(XsiCallCenter callCenter, string name, ACDDNISInfo dto, out XsiOutgoingNumber res)
    {
      var phoneNumber = dto.phoneNumber;
      res = null;
      if (phoneNumber == null)
      {
        return false;
      }

      res = new XsiOutgoingNumber(callCenter, name, dto);
      return true;
    }

    private XsiOutgoingNumber(XsiCallCenter callCenter, string name, ACDDNISInfo dto)
      : base(callCenter, CreateId(callCenter.Id, name), FixName(name), (PreparedNumber)dto.phoneNumber)
    {
      Dto = dto;
    }
  }
}
