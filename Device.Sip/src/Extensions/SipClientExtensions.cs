/*
 * Turns an AudioInfo into the device indexes and codec array that the SIP client's own SetupAudio
 * takes. Headset and microphone are looked up by value, with a fallback to the first device, and
 * each flag set in the codec mask is translated through a fixed table.
 */
using System.Collections.Generic;
using System.Linq;
using IXRIRIX.Common;
using IXRIRIX.Common.Device;

namespace Device.Sip.Extensions
{
    public static class SipClientExtensions
    {
        /// <summary>
        /// Each codec flag that can be set in AudioInfo.Codecs needs an entry here, because the
        /// lookup below uses the indexer and throws KeyNotFoundException for a missing key.
        /// </summary>
        private static readonly Dictionary<AudioCodecs, PortSIP.AUDIOCODEC_TYPE> AudioCodecsMap = new Dictionary<AudioCodecs, PortSIP.AUDIOCODEC_TYPE>
        {
            { AudioCodecs.PCMU,  PortSIP.AUDIOCODEC_TYPE.AUDIOCODEC_PCMU  },
            { AudioCodecs.PCMA,  PortSIP.AUDIOCODEC_TYPE.AUDIOCODEC_PCMA  },
            { AudioCodecs.G729,  PortSIP.AUDIOCODEC_TYPE.AUDIOCODEC_G729  },
            { AudioCodecs.G722,  PortSIP.AUDIOCODEC_TYPE.AUDIOCODEC_G722  },
            { AudioCodecs.GSM,   PortSIP.AUDIOCODEC_TYPE.AUDIOCODEC_GSM   },
            { AudioCodecs.OPUS,  PortSIP.AUDIOCODEC_TYPE.AUDIOCODEC_OPUS  },
        };

        public static void SetupAudio(this Client.SipClient client, AudioInfo info)
        {
            // A negative index means there was no match. It is replaced by 0 only when at least
            // one device exists; otherwise the negative value is passed on unchanged.
            var speakerIndex = client.IndexOfPlayoutDevice(info.Headset?.Value);
            if (speakerIndex < 0 && client.EnumeratePlayoutDevices().Any())
                speakerIndex = 0; // select first playback device if it exists

            var micIndex = client.IndexOfRecordingDevice(info.Microphone?.Value);
            if (micIndex < 0 && client.EnumerateRecordingDevices().Any())
                micIndex = 0; // select first recording device if it exists

            // None is filtered out because HasFlag on a zero value is always true. The result
            // follows the order of the enum's underlying values, not the order of the table.
            var codecs = System.Enum.GetValues(typeof(AudioCodecs))
                                    .Cast<AudioCodecs>()
                                    .Where(s => s != AudioCodecs.None && info.Codecs.HasFlag(s))
                                    .Select(s => AudioCodecsMap[s])
                                    .ToArray();

            client.SetupAudio(speakerIndex, micIndex, codecs);
        }
    }
}
