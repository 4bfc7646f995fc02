/*
 * Finds well-known continuous block vectors in a file by matching name, data-set names and sample
 * type. It returns null when no set fits.
 */
using System.Linq;

namespace Lorlato.Files.BlockVectors {
    public static class BlockVectorLookup {
        public static IContinuousBlockVector GetRawVoltage(this ILorlatoFile aFile) {

            // A set matches only when its data-set list is exactly this one-element list, its name
            // matches and its sample type matches; the first match wins.
            IContinuousBlockVector vRaw = aFile.GetBlockVector("Voltage", SampleType.Short, "Raw");
            if (vRaw.IsNotNull()) return vRaw;

            // The fallback returns the first set that is both an IContinuousBlockVector and a
            // BlockVectorSet and whose data type is ContinuousFile.
            return aFile.BlockVectorSets.OfType<IContinuousBlockVector>().ToArray().OfType<BlockVectorSet>().FirstOrDefault(a => a.Metadata.DataType == BlockVectorDataType.ContinuousFile);
        }

        public static IContinuousBlockVector GetRawImpedance(this ILorlatoFile aFile) {
            return aFile.GetBlockVector("Impedance", SampleType.Double, "Raw");
        }

        public static IContinuousBlockVector GetBroadbandHigh(this ILorlatoFile aFile) {
            return aFile.GetBlockVector("Voltage", SampleType.Short, "Broadband High-Frequency");
        }

        public static IContinuousBlockVector GetBroadbandLow(this ILorlatoFile aFile) {
            return aFile.GetBlockVector("Voltage", SampleType.Short, "Broadband Low-Frequency");
        }

        static IContinuousBlockVector GetBlockVector(this ILorlatoFile aFile, string aTarget, SampleType aSampleType, params string[] aTargetDataSets) {
            return aFile.BlockVectorSets.OfType<IContinuousBlockVector>().ToArray().FirstOrDefault(a => {
                var vName = a.Metadata.Name;
                // string.Equals(string) is ordinal and case-sensitive, so a name that differs only
                // in case does not match.
                if (!aTarget.Equals(vName)) return false;
                var vDataSets = a.ContinuousBlockVectorMetadata.DataSetNames.ToArray();
                if (!vDataSets.SequenceEqual(aTargetDataSets)) return false;
                return a.Metadata.SampleType == aSampleType;
            });
        }
    }
}
