/*
 * Protocol Buffer contracts (via protobuf-net) for the AxisZ side of the remote-control API. They
 * carry experiment details with a baseline flag, whether a Maestro is connected and selected, and
 * the state of its door and plate holder. FilePath is a plain holder with no contract attributes.
 * None of the types has behaviour, and they share no state.
 */
using System.ComponentModel;
using ProtoBuf;
using Lorlato.Core;
using Lorlato.Core.Measurements;
using Lorlato.Files.Tagging;
using Lorlato.NaCl;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.AxisZ.RemoteControl.API.Common
{
    [ProtoContract]
    public class AxisZExperiment
    {
        /// <summary>
        /// The number in ProtoMember, not the property name, identifies a member on the wire, so
        /// changing or reusing a number breaks messages exchanged with existing peers.
        /// </summary>
        [ProtoMember(1)]
        public string RecordingName { get; set; }

        [ProtoMember(2)]
        public string Folder { get; set; }

        [ProtoMember(3)]
        public string Investigator { get; set; }

        [ProtoMember(4)]
        public string Description { get; set; }

        /// <summary>
        /// protobuf-net does not write a false bool by default, so a message without this field
        /// reads back as false.
        /// </summary>
        [ProtoMember(5)]
        public bool IsBaselined { get; set; } = false;
    }

    [ProtoContract]
    public class ConnectedMaestroStatus
    {
        [ProtoMember(1)]
        public bool IsConnected { get; set; }

        [ProtoMember(2)]
        public bool IsSelected { get; set; }
    }

    public class FilePath
    {
        public string Path { get; set; }
    }

    [ProtoContract]
    public class MaestroMechanismStatus
    {
        [ProtoMember(1)]
        public bool IsDoorOpen { get; set; }

        [ProtoMember(2)]
        public bool IsPlateHolderOpen { get; set; }

        [ProtoMember(3)]
        public bool IsKeepDoorOpen { get; set; }
    }
}
