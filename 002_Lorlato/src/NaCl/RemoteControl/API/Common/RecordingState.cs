/*
 * Protobuf enum for recording state; Stopped is 0 and so the default.
 */
using ProtoBuf;
namespace Lorlato.NaCl.RemoteControl.API.Common
{
    [ProtoContract]
    public enum RecordingState
    {
        Stopped,
        Recording,
    }
}
