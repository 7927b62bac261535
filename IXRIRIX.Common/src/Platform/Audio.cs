using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Platform
{
    public enum ActiveState
    {
        Active,
        Any,
    }

    public enum AudioDeviceKind
    {
        Playback,
        Recording,
    }

    public enum AudioDeviceType
    {
        Playback,
        Recording,
    }

    /// <summary>Encoded sound (a WAV file's bytes).</summary>
    public class RawSound
    {
        public RawSound(byte[] buffer, string name = null)
        {
            Buffer = buffer ?? new byte[0];
            Name = name;
        }

        public byte[] Buffer { get; }

        public string Name { get; }

        public static RawSound FromFile(string fileName) => new RawSound(File.ReadAllBytes(fileName), Path.GetFileName(fileName));
    }

    public interface ISound
    {
        void Play(bool loop = false);

        void Stop();
    }

    public interface IAudioDevice
    {
        string Id { get; }

        string Name { get; }

        ISound LoadSound(RawSound sound);
    }

    /// <summary>The machine's audio devices and the standard tones (platform capability Audio).</summary>
    public interface IAudioCapability : ICapability
    {
        /// <summary>The devices of a kind, the default one first.</summary>
        IEnumerable<IAudioDevice> EnumerateDevices(ActiveState state, AudioDeviceKind kind);

        RawSound GetStandardSound(Sounds sound);
    }

    /// <summary>
    /// Plays sounds on the default device of the platform's audio capability; where the platform
    /// has no audio, sounds stay silent.
    /// </summary>
    public class AudioAdapter
    {
        public ISound LoadSound(AudioDeviceType type, RawSound sound)
        {
            var kind = type == AudioDeviceType.Playback ? AudioDeviceKind.Playback : AudioDeviceKind.Recording;
            var device = (Platform.Current?.GetCapability(PlatformCapabilityKind.Audio) as IAudioCapability)
                ?.EnumerateDevices(ActiveState.Active, kind).FirstOrDefault();
            if (device == null)
            {
                Logger.Warning("No audio device to play " + sound?.Name);
                return new SilentSound();
            }
            return device.LoadSound(sound);
        }

        private class SilentSound : ISound
        {
            public void Play(bool loop = false)
            {
            }

            public void Stop()
            {
            }
        }
    }
}
