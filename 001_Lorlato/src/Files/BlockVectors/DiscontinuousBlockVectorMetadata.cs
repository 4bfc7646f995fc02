/*
 * Holds the channel ids and the single data set name of one block, and converts them to a
 * checksummed byte form and back. The bytes start with a four-byte channel count, then two bytes
 * per id, then the name through the string extension, then a four-byte CRC over all the bytes
 * before it. Deserialize uses that stored count. The layout description only sets a minimum length
 * that is checked up front.
 */
namespace Lorlato.Files.BlockVectors {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using NaCl.Channels;

	public class DiscontinuousBlockVectorMetadata : IDiscontinuousBlockVectorMetadata, IEquatable<DiscontinuousBlockVectorMetadata> {
		public DiscontinuousBlockVectorMetadata(IReadOnlyList<ChannelId> aChannelIds, string aDataSetName) {
			if (aChannelIds.IsNull()) {
				throw new ArgumentException("Null Channels");
			}
			if (aDataSetName.IsNull()) {
				throw new ArgumentException("Null Data set name");
			}
			// The id list is copied with ToArray, and the name is kept as given.
			this.ChannelIds = aChannelIds.ToArray();
			this.DataSetName = aDataSetName;
		}

		public IReadOnlyList<ChannelId> ChannelIds { get; }

		public string DataSetName { get; }

		public unsafe long Size {
			// The size is the four-byte count prefix, two bytes per id, the name's serialized
			// size, and then the CRC.
			get { return sizeof(uint) + this.ChannelIds.Count * sizeof(ChannelId) + this.DataSetName.SerializedSize() + sizeof(uint); }
		}

		public bool Equals(DiscontinuousBlockVectorMetadata aOther) {
			if (aOther == null) {
				return false;
			}
			if (ReferenceEquals(this, aOther)) {
				return true;
			}
			// The id counts and the names are compared first, as strings. The ids are then
			// compared in order.
			if (this.ChannelIds.Count != aOther.ChannelIds.Count || this.DataSetName != aOther.DataSetName) {
				return false;
			}
			var left = this.ChannelIds.Cast<object>();
			var right = aOther.ChannelIds.Cast<object>();
			return left.Zip(right, Tuple.Create).All(a => a.Item1.Equals(a.Item2));
		}

		public override bool Equals(object aObject) {
			if (aObject == null) {
				return false;
			}
			if (ReferenceEquals(this, aObject)) {
				return true;
			}
			return aObject.GetType() == this.GetType() && this.Equals((DiscontinuousBlockVectorMetadata) aObject);
		}

		public override int GetHashCode() {
			var ret = 0;
			// Casting the string to objects enumerates its characters, so each character of the
			// name is folded into the hash after the ids.
			foreach (var i in this.ChannelIds.Cast<object>().Concat(this.DataSetName.Cast<object>())) {
				ret = (ret * 397) ^ i.GetHashCode();
			}
			return ret;
		}

		public static bool operator ==(DiscontinuousBlockVectorMetadata left, DiscontinuousBlockVectorMetadata right) {
			return Equals(left, right);
		}

		public static bool operator !=(DiscontinuousBlockVectorMetadata left, DiscontinuousBlockVectorMetadata right) {
			return !Equals(left, right);
		}

		public byte[] Serialize() {
			var ret = new byte[this.Size];
			this.Serialize(ret);
			return ret;
		}

		public unsafe int Serialize(byte[] aTarget, int aOffset = 0) {
			var size = this.Size;
			aTarget.VerifyCanActOn(aOffset, size);
			var offset = aOffset;
			fixed (byte* bytes = aTarget) {
				*(uint*) (bytes + offset) = (uint) this.ChannelIds.Count;
				offset += sizeof(uint);
				foreach (var i in this.ChannelIds) {
					*(ushort*) (bytes + offset) = i.Value;
					offset += sizeof(ushort);
				}
				// The name's Serialize returns its byte length, which leaves the cursor where the
				// CRC goes. The CRC covers the bytes from aOffset up to that point.
				offset += this.DataSetName.Serialize(aTarget, offset);
				*(uint*) (bytes + offset) = CRC32.Compute(aTarget.Skip(aOffset).Take(offset-aOffset).ToArray(), 0xEDB88320u, uint.MaxValue);
				offset += sizeof(uint);
				return (int) size;
			}
		}

		public static unsafe DiscontinuousBlockVectorMetadata Deserialize(IBlockVectorLayoutDescription aBlockVectorDescription, byte[] aTarget, int aOffset = 0) {
			var minimumChannels = aBlockVectorDescription.ChannelsPerBlock;
			var minimumDataSetNames = aBlockVectorDescription.DataSetsPerBlock;
			// This is the minimum length implied by the layout description, checked before the
			// count is read. The stored count may be larger.
			var size = sizeof(uint) + minimumChannels * sizeof(ChannelId) + minimumDataSetNames * sizeof(uint) + sizeof(uint);
			aTarget.VerifyCanActOn(aOffset, size);
			var offset = aOffset;
			fixed (byte* ptr = aTarget) {
				var channels = *(uint*) (ptr + offset);
				offset += sizeof(uint);
				// Checks that all ids plus four more bytes fit before the array is allocated from
				// the stored count.
				aTarget.VerifyCanActOn(offset, (long) channels * sizeof(ushort) + sizeof(uint));
				var channelIds = new ChannelId[(int) channels];
				for (var index = 0; index < channels; ++index) {
					var value = *(ushort*) (ptr + offset);
					channelIds[index] = new ChannelId(value);
					offset += sizeof(ushort);
				}
				// The name's length is known only after it is read, so the bounds for the CRC are
				// checked afterwards.
				var dataSetName = aTarget.Deserialize(offset);
				offset += dataSetName.SerializedSize();
				aTarget.VerifyCanActOn(offset, (long) sizeof(uint));
				// Recomputes the CRC over the span Serialize covered. A mismatch throws with both
				// the computed and the stored value.
				var calculatedCrc = CRC32.Compute(aTarget.Skip(aOffset).Take(offset-aOffset).ToArray(), 0xEDB88320u, uint.MaxValue);
				var readCrc = *(uint*)(ptr + offset);
				offset += sizeof(uint);
				if (calculatedCrc != readCrc) {
					throw new BadChecksumException<uint>(MethodBase.GetCurrentMethod()?.Name, calculatedCrc, readCrc);
				}

				var ret = new DiscontinuousBlockVectorMetadata(channelIds, dataSetName);
				// Size is derived again from the parsed fields and compared with the bytes
				// consumed, which rejects a layout that does not add up.
				if (ret.Size != offset-aOffset) {
					throw new Exception(MethodBase.GetCurrentMethod()?.Name + ": Incorrect length.");
				}
				return ret;
			}
		}
	}
}
