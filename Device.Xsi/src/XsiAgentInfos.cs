using System.Collections.Generic;
using System.Linq;
using Device.Xsi.Client;
using IXRIRIX.Common.Device;

namespace Device.Xsi
{
    /// <summary>An XSI unavailable code offered as a break reason.</summary>
    public class XsiBreakReasonInfo : BreakReasonInfo
    {
        public XsiBreakReasonInfo(ACDAgentUnavailableCodeDetail dto)
            : base(dto.code, dto.description)
        {
            Dto = dto;
        }

        public ACDAgentUnavailableCodeDetail Dto { get; }
    }

    /// <summary>An agent state and the XSI ACD state it is sent as.</summary>
    public class XsiAgentStateInfo : AgentStateInfo
    {
        public XsiAgentStateInfo(Client.AgentState xsiState, IXRIRIX.Common.AgentState state, string name = null)
            : base(state, name)
        {
            XsiState = xsiState;
        }

        public Client.AgentState XsiState { get; }
    }

    public static class XsiAgentExtensions
    {
        /// <summary>The active unavailable codes, when the call centre uses them at all.</summary>
        public static IEnumerable<XsiBreakReasonInfo> ToBreakReasons(this ACDAgentUnavailableCodes codes)
        {
            if (!codes.enableAgentUnavailableCodes || codes.unavailableCodes == null)
            {
                return Enumerable.Empty<XsiBreakReasonInfo>();
            }

            return codes.unavailableCodes.Where(w => w.active).Select(s => new XsiBreakReasonInfo(s));
        }
    }
}
