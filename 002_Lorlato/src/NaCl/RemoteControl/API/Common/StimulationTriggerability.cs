/*
 * Protobuf enum; Triggerable is 0, so a default value reads as Triggerable.
 */
using ProtoBuf;
namespace Lorlato.NaCl.RemoteControl.API.Common
{
    [ProtoContract]
    public enum StimulationTriggerability
    {
        Triggerable,
        NotTriggerable,
    }
}
