/*
 * Protobuf enum for regulation; Paused is 0, the default, and Regulating is 1.
 */
using ProtoBuf;
namespace Lorlato.NaCl.RemoteControl.API.Common
{
    [ProtoContract]
    public enum RegulationStatus
    {
        Paused,
        Regulating,
    }
}
