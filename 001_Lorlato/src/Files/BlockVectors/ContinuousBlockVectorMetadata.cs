/*
 * Holds the channel ids and data set names of one block, and converts them to a checksummed byte
 * form and back. Serialize writes each id as two bytes, then every name through the string
 * extension, then a four-byte CRC over all the bytes before it. The bytes carry no counts, so
 * Deserialize takes the number of ids and names from a layout description and reads them in the
 * same order. It rejects a CRC mismatch or a byte length that disagrees with Size.
 */
namespace Lorlato.Files.BlockVectors {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using NaCl.Channels;

	public class ContinuousBlockVectorMetadata : IContinuousBlockVectorMetadata, IEquatable<ContinuousBlockVectorMetadata> {
		/// <summary>
		/// Both lists are copied with ToArray, so later changes to the caller's lists do not reach
		/// this object. A single null name rejects the whole set.
		/// </summary>
		public ContinuousBlockVectorMetadata(IReadOnlyList<ChannelId> aChannelIds, IReadOnlyList<string> aDataSetNames) {
			if (aChannelIds.IsNull()) {
				throw new ArgumentException("Null Channels");
			}
			if (aDataSetNames.Any(ObjectExtensions.IsNull)) {
				throw new ArgumentException("Null Data set name");
			}

			this.ChannelIds = aChannelIds.ToArray();
			this.DataSetNames = aDataSetNames.ToArray();
		}

		public IReadOnlyList<ChannelId> ChannelIds { get; }

		public IReadOnlyList<string> DataSetNames { get; }

		/// <summary>
		/// This is the byte length that Serialize produces: the ids, each name's own serialized
		/// size, and the trailing four-byte CRC.
		/// </summary>
		public unsafe long Size => this.ChannelIds.Count * sizeof(ChannelId) + sizeof(uint) + this.DataSetNames.Sum(a => a.SerializedSize());

		public bool Equals(ContinuousBlockVectorMetadata aOther) {
			if (aOther == null) {
				return false;
			}
			if (ReferenceEquals(this, aOther)) {
				return true;
			}
			// The counts are checked first so the Zip below pairs every element. Ids and names are
			// then compared position by position, so the same names in another order are unequal.
			if (this.ChannelIds.Count != aOther.ChannelIds.Count || this.DataSetNames.Count != aOther.DataSetNames.Count) {
				return false;
			}
			var left = this.ChannelIds.Cast<object>().Concat(this.DataSetNames.Cast<object>());
			var right = aOther.ChannelIds.Cast<object>().Concat(aOther.DataSetNames.Cast<object>());
			return left.Zip(right, Tuple.Create).All(a => a.Item1.Equals(a.Item2));
		}

		public override bool Equals(object aObject) {
			if (aObject == null) {
				return false;
			}
			if (ReferenceEquals(this, aObject)) {
				return true;
			}
			return aObject.GetType() == this.GetType() && this.Equals((ContinuousBlockVectorMetadata) aObject);
		}

		public override int GetHashCode() {
			var ret = 0;
			// Ids and then names are folded in the same order Equals compares them, so equal
			// objects get equal hashes.
			foreach (var i in this.ChannelIds.Cast<object>().Concat(this.DataSetNames.Cast<object>())) {
				ret = (ret * 397) ^ i.GetHashCode();
			}
			return ret;
		}

		public static bool operator ==(ContinuousBlockVectorMetadata left, ContinuousBlockVectorMetadata right) {
			// The static object.Equals deals with null operands before it reaches the override.
			return Equals(left, right);
		}

		public static bool operator !=(ContinuousBlockVectorMetadata left, ContinuousBlockVectorMetadata right) {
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
			// Each id takes two bytes. For example, three ids at offset 10 fill bytes 10 to 15, so
			// the first name starts at byte 16.
			fixed (byte* ptrt = aTarget) {
				foreach (var i in this.ChannelIds) {
					*(ushort*) (ptrt + offset) = i.Value;
					offset += sizeof(ushort);
				}
				// Each name's Serialize returns the number of bytes it wrote, which moves the
				// cursor to the next field. The CRC then covers everything from aOffset up to this
				// point.
				foreach (var i in this.DataSetNames) {
					offset += i.Serialize(aTarget, offset);
				}
				*(uint*) (ptrt + offset) = CRC32.Compute(aTarget.Skip(aOffset).Take(offset - aOffset).ToArray(), 0xEDB88320u, uint.MaxValue);
				offset += sizeof(uint);
				return (int) size;
			}
		}

		public static unsafe ContinuousBlockVectorMetadata Deserialize(IBlockVectorLayoutDescription aBlockVectorDescription, byte[] aTarget, int aOffset = 0) {
			var channels = aBlockVectorDescription.ChannelsPerBlock;
			var dataSetNames = aBlockVectorDescription.DataSetsPerBlock;
			// This is only a lower-bound check, because name lengths are unknown until they are
			// read. It reserves four bytes per name, and room for the CRC is checked again after
			// the names.
			var size = channels * sizeof(ChannelId) + dataSetNames * sizeof(uint) + sizeof(uint);
			aTarget.VerifyCanActOn(aOffset, size);
			var offset = aOffset;
			fixed (byte* ptr = aTarget) {
				var channelIds = new ChannelId[(int) aBlockVectorDescription.ChannelsPerBlock];
				for (var index = 0; index < aBlockVectorDescription.ChannelsPerBlock; ++index) {
					var value = *(ushort*) (ptr + offset);
					channelIds[index] = new ChannelId(value);
					offset += sizeof(ushort);
				}

				var dataSetNamesArray = new string[(int) aBlockVectorDescription.DataSetsPerBlock];
				for (var index = 0; index < aBlockVectorDescription.DataSetsPerBlock; ++index) {
					// Names are read one after another, and the cursor moves by each name's
					// SerializedSize.
					var value = aTarget.Deserialize(offset);
					dataSetNamesArray[index] = value;
					offset += value.SerializedSize();
				}
				aTarget.VerifyCanActOn(offset, (long) sizeof(uint));
				// The CRC is recomputed over the same span Serialize covered and compared with the
				// stored one. A mismatch throws BadChecksumException carrying both values.
				var calculatedCrc = CRC32.Compute(aTarget.Skip(aOffset).Take(offset - aOffset).ToArray(), 0xEDB88320u, uint.MaxValue);
				var readCrc = *(uint*)(ptr + offset);
				offset += sizeof(uint);
				if (calculatedCrc != readCrc) {
					throw new BadChecksumException<uint>(MethodBase.GetCurrentMethod().Name, calculatedCrc, readCrc);
				}

				var ret = new ContinuousBlockVectorMetadata(channelIds, dataSetNamesArray);
				// The rebuilt object's Size must equal the number of bytes consumed, which rejects
				// input whose layout does not add up.
				if (ret.Size != offset-aOffset) {
					throw new Exception(MethodBase.GetCurrentMethod().Name + ": Incorrect length.");
				}
				return ret;
			}
		}
	}
}
