/*
 * Describes where electrodes sit inside a well. ElectrodeGeometry holds one electrode's centre and
 * radius. WellGeometry holds a well's position and radii plus a lookup of its electrodes by
 * coordinates. At construction WellGeometry derives ElectrodeGridExtents, the bounding box of the
 * electrode centres. After that it answers per-electrode lookups and centre-to-centre distances
 * from the same dictionary, and it is read-only once built.
 */
using Lorlato.NaCl.Electrodes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorlato.Files.Electrodes
{
    /// <summary>
    /// Axis-aligned bounding box; Width and Height are plain differences, so a single electrode
    /// gives zero for both.
    /// </summary>
    public struct ElectrodeExtents
    {
        public double XMinimum;
        public double XMaximum;
        public double YMinimum;
        public double YMaximum;

        public double Width => XMaximum - XMinimum;

        public double Height => YMaximum - YMinimum;

    }

    public class ElectrodeGeometry
    {
        internal ElectrodeGeometry(ElectrodePosition aElectrodePosition, double aXPosition, double aYPosition, double aRadius)
        {
            ElectrodePosition = aElectrodePosition;
            XPosition = aXPosition;
            YPosition = aYPosition;
            Radius = aRadius;
        }

        public readonly ElectrodePosition ElectrodePosition;
        public readonly double XPosition;
        public readonly double YPosition;
        public readonly double Radius;

    }

    public class WellGeometry
    {
        internal WellGeometry(WellCoordinates aWellCoordinates, double aXPosition, double aYPosition, double aSubstrateRadius, double aWellRadius,
                                     IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> aElectrodes)
        {
            this.WellCoordinates = aWellCoordinates;
            (XPosition, YPosition, SubstrateRadius, WellRadius) = (aXPosition, aYPosition, aSubstrateRadius, aWellRadius);
            this.mrElectrodes = aElectrodes;
            // The box spans electrode centres only and ignores radii. A null dictionary yields an
            // all-zero box, while an empty but non-null one makes Min throw
            // InvalidOperationException.
            ElectrodeGridExtents = new ElectrodeExtents
            {
                XMinimum = aElectrodes?.Values.Min(a => a.XPosition) ?? 0,
                YMinimum = aElectrodes?.Values.Min(a => a.YPosition) ?? 0,
                XMaximum = aElectrodes?.Values.Max(a => a.XPosition) ?? 0,
                YMaximum = aElectrodes?.Values.Max(a => a.YPosition) ?? 0,
            };
        }

        public readonly WellCoordinates WellCoordinates;
        public readonly double XPosition;
        public readonly double YPosition;
        public readonly double SubstrateRadius;
        public readonly double WellRadius;
        private readonly IReadOnlyDictionary<ElectrodeCoordinates, ElectrodeGeometry> mrElectrodes;
        public readonly ElectrodeExtents ElectrodeGridExtents;
        /// <summary>
        /// Falls back to an empty sequence when the well was built without an electrode dictionary.
        /// </summary>
        public IEnumerable<ElectrodeGeometry> Electrodes => mrElectrodes?.Values ?? Enumerable.Empty<ElectrodeGeometry>();

        /// <summary>
        /// Throws KeyNotFoundException for coordinates the well does not contain.
        /// </summary>
        public ElectrodeGeometry GetElectrodeGeometryFor(ElectrodeCoordinates aElectrodeCoordinates)
            => mrElectrodes[aElectrodeCoordinates];

        public double CalculateElectrodeDistance(ElectrodeCoordinates aElectrodePositionA, ElectrodeCoordinates aElectrodePositionB)
        {
            // Equal coordinates return 0 before any lookup, so this holds even for coordinates
            // missing from the well.
            if (aElectrodePositionA == aElectrodePositionB) { return 0; }
            var lCoordsa = GetElectrodeGeometryFor(aElectrodePositionA);
            var lCoordsb = GetElectrodeGeometryFor(aElectrodePositionB);
            var xa = lCoordsa.XPosition;
            var xb = lCoordsb.XPosition;
            var ya = lCoordsa.YPosition;
            var yb = lCoordsb.YPosition;
            // Euclidean distance between centres; for example (0,0) and (3,4) give sqrt(9 + 16) =
            // 5.
            return Math.Sqrt(Math.Pow(xa - xb, 2) + Math.Pow(ya - yb, 2));
        }
    }
}
