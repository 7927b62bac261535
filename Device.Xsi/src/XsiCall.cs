using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Misc;

namespace Device.Xsi
{
    /// <summary>
    /// A call of an XSI device. Sending DTMF is offered only when the branding allows it, and a ringing call
    /// offers Answer only when the server said it can be answered from here.
    /// </summary>
    public class XsiCall : Call
    {
        /// <summary>What the XSI events tell about a call beyond its state, carried in CallUpdateInfo.Data.</summary>
        public class Data
        {
            public bool AllowAnswer { get; set; }
        }

        private readonly bool _allowDtmf;
        private Data _data;

        public XsiCall(ITelephonyFeature feature, CallUpdateInfo info, bool allowDtmf)
            : base(feature, info)
        {
            _allowDtmf = allowDtmf;
            _data = info.Data as Data;
        }

        public override UpdateResult Update(CallUpdateInfo info)
        {
            if (info.Data is Data data)
            {
                _data = data;
            }

            return base.Update(info);
        }

        public override CallAction Actions
        {
            get
            {
                var actions = base.Actions;
                if (!_allowDtmf)
                {
                    actions &= ~CallAction.SendDigits;
                }

                if (_data != null && !_data.AllowAnswer)
                {
                    actions &= ~CallAction.Answer;
                }

                return actions;
            }
        }
    }
}
