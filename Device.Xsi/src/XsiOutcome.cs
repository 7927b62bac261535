/*
 * Wraps an XSI call-center disposition code as an Outcome, using its code and description, and
 * keeps the source DTO.
 */
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using Device.Xsi.Client;

namespace Device.Xsi
{
  public class XsiOutcome : Outcome
  {
    public ACDCallDispositionCodeDetail Dto { get; }

    public XsiOutcome(XsiCallCenter xsiCallCenter, ACDCallDispositionCodeDetail dto)
      : base(xsiCallCenter, dto.code, dto.description)
    {
      Dto = dto;
    }
  }
}
