// Replaces the package NamedPipeServerStream.NetFrameworkVersion: NamedPipeServerStreamConstructors.New,
// the constructor that takes a PipeSecurity. On Windows it is the framework's own constructor; elsewhere
// (Mono) pipes carry no Windows ACL, so the pipe is made without it instead of throwing
// PlatformNotSupportedException.
using System.Security.AccessControl;

namespace System.IO.Pipes
{
    public static class NamedPipeServerStreamConstructors
    {
        public static NamedPipeServerStream New(string pipeName, PipeDirection direction, int maxNumberOfServerInstances,
            PipeTransmissionMode transmissionMode, PipeOptions options, int inBufferSize, int outBufferSize,
            PipeSecurity pipeSecurity, HandleInheritability inheritability = HandleInheritability.None,
            PipeAccessRights additionalAccessRights = 0)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return new NamedPipeServerStream(pipeName, direction, maxNumberOfServerInstances, transmissionMode, options,
                    inBufferSize, outBufferSize, pipeSecurity, inheritability, additionalAccessRights);
            return new NamedPipeServerStream(pipeName, direction, maxNumberOfServerInstances, transmissionMode, options,
                inBufferSize, outBufferSize);
        }
    }
}
