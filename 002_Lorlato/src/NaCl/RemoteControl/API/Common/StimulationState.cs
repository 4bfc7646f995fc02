/*
 * Protobuf enum for stimulation state; Idle is 0, so unset values read as Idle.
 */
using ProtoBuf;
namespace Lorlato.NaCl.RemoteControl.API.Common
{
    [ProtoContract]
    public enum StimulationState
    {
        Idle,
        Running,
    }
}
