/*
 * Holds a stimulation-waveform tag entry, made of a list of tag-block metadata plus a micro-op
 * string, on top of the common TagEntry header. It computes its own padded byte size and can write
 * itself into a buffer. It can also be rebuilt from bytes, or cloned to a new file location or
 * revision number. The serialized body is laid out in this order: a ushort version, a ushort block
 * count, each block's metadata, the micro-op string, then zero or more padding bytes up to a
 * 4-byte boundary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Lorlato.Files.Tagging {
	public sealed class StimulationWaveformTagEntry : TagEntry {
		public const int MinSize = sizeof(ushort) * 4;
		public const ushort CurrentVersionNumber = 0;
		private readonly ushort mrVersionNumber = 0;

		public readonly IEnumerable<ITagBlockMetaData> TagBlocks;
		public readonly string StimulationMicroOps;

		public override int Size => base.Size + LocalSize;
		private int LocalSize => SizeOfMembers(StimulationMicroOps, TagBlocks);

		/// <summary>
		/// Public entry point stamps the creation date with DateTime.Now and always uses version 0;
		/// a stored date and version are only kept through the private constructor.
		/// </summary>
		public StimulationWaveformTagEntry(IEnumerable<ITagBlockMetaData> aTagBlocks, string aStimulationMicroOps, Guid aTagGuid, int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = 0)
			: this(aTagBlocks, aStimulationMicroOps, DateTime.Now, aTagGuid, aRevisionNumber, aFileInfo, aStart) {
		}

		StimulationWaveformTagEntry(IEnumerable<ITagBlockMetaData> aTagBlocks, string aStimulationMicroOps, DateTime aCreatedDate, Guid aTagGuid, int aRevisionNumber = 0, FileInfo aFileInfo = null, long aStart = 0, ushort aVersionNumber = 0)
			: base(TagType.StimulationWaveform, aCreatedDate, aTagGuid, aRevisionNumber, aFileInfo, aStart, SizeOfMembers(aStimulationMicroOps, aTagBlocks)) {
			this.TagBlocks = aTagBlocks;
			this.mrVersionNumber = aVersionNumber;
			this.StimulationMicroOps = aStimulationMicroOps;
		}

		/// <summary>
		/// Adds 4 bytes for the version and count, the string's size and every block's size, then
		/// rounds up to a multiple of 4. For example, a raw 45 becomes 48 &amp; ~3 = 48, and an
		/// exact 44 stays 44.
		/// </summary>
		private static int SizeOfMembers(string aStimMicroOps, IEnumerable<ITagBlockMetaData> aTagBlocks) {
			return (sizeof(ushort) * 2
				+ aStimMicroOps.SerializedSize()
				+ aTagBlocks.Sum(a => a.SerializedSize())
				+ 3) & ~3;
		}

		public override bool Equals(object aObj) {
			if (!(aObj is StimulationWaveformTagEntry other) || ReferenceEquals(null, other)) return false;
			// Comparing sizes first rejects most mismatches cheaply before the base comparison and
			// the sequence walk over the blocks.
			if (other.Size != Size) return false;
			return base.Equals(aObj) && other.mrVersionNumber == this.mrVersionNumber && other.StimulationMicroOps == this.StimulationMicroOps && other.TagBlocks.SequenceEqual(TagBlocks);
		}

		/// <summary>
		/// Keeps the original creation date, revision and version, and changes only the source file
		/// and start offset.
		/// </summary>
		public override FileDataBlock CloneToNewLocation(FileInfo aSourceFile, long aStart) {
			return new StimulationWaveformTagEntry(this.TagBlocks, this.StimulationMicroOps, this.CreationDate, this.TagGuid, this.RevisionNumber, aSourceFile, aStart, this.mrVersionNumber);
		}

		public override TagEntry CloneToRevision(int aRevision) {
			// The start offset is -1 because the revised copy has no position yet, while the
			// source file is kept.
			return new StimulationWaveformTagEntry(this.TagBlocks, this.StimulationMicroOps, this.CreationDate, this.TagGuid, aRevision, this.SourceFile, -1L, this.mrVersionNumber);
		}

		public override string ToString() => $"{base.ToString()}, StimulationMicroOps: {StimulationMicroOps}";

		public override unsafe void Serialize(byte[] aTarget, int aOffset = 0) {
			base.Serialize(aTarget, aOffset);
			// The local body begins right after the base header that base.Serialize has just
			// written.
			int offset = (base.Size + aOffset);

			Serdes.VerifyCanActOn(aTarget, offset, LocalSize);
			fixed (byte* bytesBaseAddr = aTarget) {
				*(ushort*)(bytesBaseAddr + offset) = this.mrVersionNumber;
				offset += sizeof(ushort);
				*(ushort*)(bytesBaseAddr + offset) = (ushort)TagBlocks.Count();
				offset += sizeof(ushort);

				foreach(var block in TagBlocks) {
					// Each block reports how many bytes it wrote, which moves the cursor to the
					// next block.
					offset += block.SerializeMetaData(aTarget, offset);
				}

                offset += StimulationMicroOps.Serialize(aTarget, offset);
                // Fills from the end of the string up to aOffset + Size, so the written length
                // matches the padded Size.
                TagEntry.AddPadding(offset, aOffset + Size, bytesBaseAddr);
			}
		}

		internal static unsafe TagEntry Deserialize(TagType aType, DateTime aCreationDate, Guid aGuid, int aRevisionNumber, byte[] aTarget, int aOffset = 0, int aLength = -1, FileInfo aSource = null, long aStart = -1) {
			// Only the 8-byte minimum is checked here; the block and string readers check their
			// own ranges.
			Serdes.VerifyCanActOn(aTarget, aOffset, MinSize);

			fixed (byte* bytesBaseAddr = aTarget) {
				int offset = aOffset;
				ushort versionNum = *(ushort*)(bytesBaseAddr + offset);
				offset += sizeof(ushort);

				ushort num = *(ushort*)(bytesBaseAddr + offset);
				offset += sizeof(ushort);

				var blocks = new List<TagBlockMetaData>(num);
				for(int i = 0; i < num; ++i) {
					blocks.Add(TagBlockMetaData.Deserialize(aTarget, offset));
					// Advances by each block's SerializedSize, so that size must equal the bytes
					// TagBlockMetaData.Deserialize consumed; padding after the string is never
					// read.
					offset += blocks[i].SerializedSize();
				}

				var microOps = StringSerDesExtensions.Deserialize(aTarget, offset);

				return new StimulationWaveformTagEntry(blocks, microOps, aCreationDate, aGuid, aRevisionNumber, aSource, aStart, versionNum);
			}
		}
	}
}
