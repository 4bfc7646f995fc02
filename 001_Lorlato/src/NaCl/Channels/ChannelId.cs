/*
 * Identifies a channel as an Artichoke byte and a Channel byte, where 0xFF in either means
 * broadcast. The value converts to and from a packed 16-bit number (Artichoke high), a dense index
 * (Artichoke times 64 plus Channel), a two-byte array and text. Equality compares both bytes, and
 * an extension compares arrays of IDs element by element.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorlato.NaCl.Channels
{
    [StructLayout(LayoutKind.Explicit, Size=2)]
    public struct ChannelId {
        public static readonly ChannelId BroadcastID = new ChannelId(0xFF, 0xFF);

        public const byte Broadcast = 0xFF;
        public const byte ArtichokeMaximum = 0x0C;
        public const byte ArtichokeChannelMaximum = 0x40;

        [FieldOffset(0)]
        public readonly byte Artichoke;

        [FieldOffset(1)]
        public readonly byte Channel;

        /// <summary>
        /// Valid values are Artichoke 0 to 12 and Channel 0 to 63, or 0xFF in either.
        /// </summary>
        public ChannelId(byte aArtichoke, byte aChannel) {
            if ((aArtichoke > ArtichokeMaximum) && (Broadcast != aArtichoke)) {
                throw new ArgumentOutOfRangeException();
            }

            if ((aChannel >= ArtichokeChannelMaximum) && (Broadcast != aChannel)) {
                throw new ArgumentOutOfRangeException();
            }

            Artichoke = aArtichoke;
            Channel = aChannel;
        }

        /// <summary>
        /// Splits the high and low bytes, so 0x0305 gives Artichoke 3 and Channel 5.
        /// </summary>
        public ChannelId(UInt16 aID) {
            Artichoke = (byte)(Broadcast & (aID >> 8));
            Channel = (byte)(Broadcast & (aID));
        }

        public UInt16 Value {
            get {
                return (UInt16)((Artichoke << 8) | (Channel));
            }
        }

        public override bool Equals(object aObject) {
            if (!(aObject is ChannelId)) {
                return false;
            } else {
                var tester = (ChannelId)aObject;
                return (tester.Artichoke == Artichoke &&
                    tester.Channel == Channel);
            }
        }

        /// <summary>
        /// Equal IDs share one Value, so their hashes match as well.
        /// </summary>
        public override int GetHashCode() {
            return Value.GetHashCode();
        }

        public byte[] Serialize() {
            return (new byte[] {
                Artichoke,
                Channel
            });
        }

        /// <summary>
        /// Channel needs only six bits, so Artichoke 2 and Channel 5 give 133.
        /// </summary>
        public UInt16 ToIndex() {
            return (UInt16)((Artichoke << 6) | Channel);
        }

        /// <summary>
        /// Reverses ToIndex, so 133 gives 2 and 5. Index 832 gives Artichoke 13, which the
        /// constructor rejects.
        /// </summary>
        public static ChannelId FromIndex(int aIndex) {
            var a = (byte)(aIndex / 64);
            var c = (byte)(aIndex % 64);
            return new ChannelId(a, c);
        }

        public override string ToString() {
            return String.Format("Electrode:\t{0:x}\t(Artichoke {1} Channel {2})",
                                 Value, Artichoke, Channel);
        }

        /// <summary>
        /// Produces four uppercase hex digits, so Artichoke 3 and Channel 0x2A give "032A".
        /// </summary>
        public string ToStringPersistent() {
            return Artichoke.ToString("X").PadLeft(2, '0') + 
                   Channel.ToString("X").PadLeft(2, '0');
        }

        public string ShortToString() {
            // The placeholders are swapped, so Channel prints before Artichoke.
            return String.Format("Chan:{1} Art:{0} ",
                                 Artichoke, Channel);
        }


        public static bool operator ==(ChannelId aLhs, ChannelId aRhs) {
            return (aLhs.Artichoke == aRhs.Artichoke &&
                    aLhs.Channel == aRhs.Channel);
        }
        public static bool operator !=(ChannelId aLhs, ChannelId aRhs) {
            return !(aLhs == aRhs);
        }

        public static ChannelId BroadcastToArtichoke(byte aArtichokeID) {
            return new ChannelId(aArtichokeID, Broadcast);
        }

        public bool IsBroadcast {
            get {
                return ((Broadcast == Artichoke) || (Broadcast == Channel));
            }
        }

        public bool IsArtichokeBroadcast {
            get {
                return (Broadcast == Artichoke);
            }
        }

        /// <summary>
        /// Excludes the case where both bytes are 0xFF, so BroadcastID counts as an Artichoke
        /// broadcast and not a Channel broadcast.
        /// </summary>
        public bool IsChannelBroadcast {
            get {
                return ((Broadcast != Artichoke) && (Broadcast == Channel));
            }
        }

        public static implicit operator UInt16(ChannelId aElectrodeID) {
            return aElectrodeID.Value;
        }
    }

    public static class ChannelIDExtensions {
        /// <summary>
        /// Two empty arrays compare as equal, and a null argument fails when its Length is read.
        /// </summary>
        unsafe public static bool CompareTo(this ChannelId[] A, ChannelId[] B) {
            if (A.Length != B.Length) {
                return (false);
            }

            // Pins both arrays so their elements can be read through pointers and compared with
            // the == operator.
            fixed (ChannelId *psA = A, psB = B) {
                for (int i = 0; i < B.Length; i++) {
                    if (psA[i] != psB[i]) {
                        return (false);
                    }
                }
            }

            return (true);
        }
    }
}
