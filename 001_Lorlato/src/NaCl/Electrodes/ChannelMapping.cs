/*
 * Packs an electrode position, a channel id and a 16-bit auxiliary value into one 8-byte struct.
 * Equality compares those 8 raw bytes read as a single long, so AuxillaryData counts toward
 * equality, while ToString shows only the position and the channel.
 */
using Lorlato.NaCl.Channels;
using System.Runtime.InteropServices;

namespace Lorlato.NaCl.Electrodes
{
    /// <summary>
    /// The explicit size of 8 is what lets Equals read the whole struct as one long. Changing a
    /// field's size or offset changes what equality compares.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct ChannelMapping
    {
        [FieldOffset(0)]
        public readonly ElectrodePosition ElectrodePosition;

        [FieldOffset(4)]
        public readonly ChannelId ChannelID;

        [FieldOffset(6)]
        public readonly ushort AuxillaryData;


        public ChannelMapping(ElectrodePosition aElectrodePosition, ChannelId aChannelId)
        {
            ElectrodePosition = aElectrodePosition;
            ChannelID = aChannelId;
            // Leaves AuxillaryData at 0, so this matches a mapping built by the three-argument
            // constructor with 0.
            AuxillaryData = 0;
        }

        public ChannelMapping(ElectrodePosition aElectrodePosition, ChannelId aChannelId, ushort aAuxillaryData)
        {
            ElectrodePosition = aElectrodePosition;
            ChannelID = aChannelId;
            AuxillaryData = aAuxillaryData;
        }

        #region Overridden Methods

        public override unsafe bool Equals(object aObj)
        {
            if (!(aObj is ChannelMapping))
            {
                return false;
            }
            ChannelMapping lrsOtherMapping = (ChannelMapping)aObj;
            ChannelMapping* lverOtherPointer = &lrsOtherMapping;
            fixed (ChannelMapping* lrsStructPointer = &this) // Fix happens automatically for unmanaged stack variables.
            {
                return (*((long*)lrsStructPointer) == *((long*)lverOtherPointer)); // We only care about thre data being the same when we use this delegate (intended).
            }
        }

        public override string ToString()
        {
            // AuxillaryData is not printed, so two mappings that differ only in it print alike but
            // are not equal.
            return ElectrodePosition.ToString() + " <-> " + ChannelID.ToString();
        }
        #endregion
    }
}
