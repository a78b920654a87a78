using System;
using System.Collections.Generic;

namespace Peltator.Api.LGeo {
    /// <summary>
    /// Degree-based geometry helpers: angles passed to LGeoGradBerechnungen are in degrees, and
    /// offset contours are merged through the GPC clipper.
    /// </summary>
    public static class LGeoBerechnungen {
        #region private const
        // Konstante Zahl Pi
        private const double Pi = Math.PI;
        // Pi halbe
        private const double pi_halbe = Math.PI / 2.0;
        private const double dBogenmass = Math.PI / 180;
        private const double dBogenmass2 = 1.7453292519943295e-09;
        private const double dGradmass = 180 / Math.PI;

        // Return-Parameter
        private const long ERR_NONE = 0;         // No error
        private const long ERR_UNKNOWN = 1;   // Unknown error
        private const long ERR_PARAMETER = 2;   // Incorrect parameter
        private const long ERR_INTERNAL = 3;   // Internal Array Error: Datatype, Index or something else

        /// <summary>
        /// Tolerances in the same units as the coordinates and angles; NOCLIP_ANGLE_DEVIATION is
        /// the smallest direction change in degrees treated as a real corner in the offset loops.
        /// </summary>
        private const double POINT_DEVIATION = 0.0001;
        private const double ANGLE_DEVIATION = 0.001;
        private const double NOCLIP_ANGLE_DEVIATION = 0.1;
        #endregion
        #region private static functions
        /// <summary>
        /// Normiert einen Winkel auf einen Bereich zwischen
        /// 0° und 360°
        /// </summary>
        /// <param name="winkel">Winkel</param>
        /// <returns>normierter Winkel</returns>
        private static double NormWinkel(double winkel) {
            // Loops rather than using a modulo, so the result is in [0, 360) for any finite input;
            // for example -30 becomes 330 and 725 becomes 5.
            while (winkel < 0) {
                winkel += 360;
            }
            while (winkel >= 360) {
                winkel -= 360;
            }
            return winkel;
        }


        /// <summary>
        /// Berechnet den relative Richtung Winkel der zweiten Richtung zu der ersten Richtung.
        /// </summary>
        /// <param name="referenzRichtung">Referenzrichtung</param>
        /// <param name="testRichtung">Testrichtung</param>
        /// <returns>relativer Winkel zwischen zwei Richtungen</returns>
        private static double RelativWinkel(double referenzRichtung, double testRichtung) {
            // Rotates both directions so the reference direction lands on 180, then shifts the
            // result by -180; the result is in [-180, 180), where positive means a turn toward
            // larger angles. Example: reference 350, test 10 gives invert 190, test plus invert
            // 200, result 20.
            double invert_winkel = NormWinkel(180 - referenzRichtung);
            double result = NormWinkel(testRichtung + invert_winkel);
            return result - 180;
        }


        /// <summary>
        /// Test ob ein Bounding Box einen Punkt enthält in einer bestimmten Genauigkeit
        /// (in m)
        /// </summary>
        /// <param name="xMin">X-Minimum</param>
        /// <param name="xMax">X-Maximum</param>
        /// <param name="yMin">Y-Minimum</param>
        /// <param name="yMax">Y-Maximum</param>
        /// <param name="x">x-Koordinate des zu prüfenden Punktes</param>
        /// <param name="y">y-Koordinate des zu prüfenden Punktes</param>
        /// <param name="approximity">Genauigkeit in Metern</param>
        /// <returns>true bei Enthalten</returns>
        private static bool IsPointInBoundboxApprox(double xMin, double xMax, double yMin, double yMax, double x, double y, double approximity) {
            // Each side may be exceeded by less than approximity, so the box is widened by that
            // amount on every side; a zero approximity excludes points lying exactly on the
            // border.
            if (!(((xMin - x) < approximity) && ((x - xMax) < approximity))) {
                return false;
            }
            if (!(((yMin - y) < approximity) && ((y - yMax) < approximity))) {
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Prüft, ob eine Polygon-Linie im Uhrzeigersinn (rechtsdrehend, clockwise, 0) oder
        /// im Gegenuhrzeigersinn (linksdrehend, counterclockwise, 1) verläuft.
        /// </summary>
        /// <param name="polygonPoints">die zu prüfende Polygongeometrie</param>
        /// <param name="destOrientation">die ermittelte Orientierung</param>
        /// <returns>true, wenn die Orientierung bestimmt werden konnte, andernfalls false</returns>
        public static bool GetPolygonOrientation(LGeoCoordinateVector polygonPoints, 
                                                 out LGeoExtensions.PolygonOrientation destOrientation) {
            return GetPolygonOrientation(polygonPoints, polygonPoints.Count, out destOrientation);
        }

        /// <summary>
        /// Prüft, ob eine Polygon-Linie im Uhrzeigersinn (rechtsdrehend, clockwise, 0) oder
        /// im Gegenuhrzeigersinn (linksdrehend, counterclockwise, 1) verläuft.
        /// </summary>
        /// <param name="polygonPoints">die zu prüfende Polygongeometrie</param>
        /// <param name="destOrientation">die ermittelte Orientierung</param>
        /// <returns>true, wenn die Orientierung bestimmt werden konnte, andernfalls false</returns>
        public static bool GetPolygonOrientation(LGeoCoordinateVector polygonPoints, int numPoints,
                                                 out LGeoExtensions.PolygonOrientation destOrientation) {
            // The out value must be assigned before the early return; on false it is still
            // clockwise and should not be used. numPoints is not used, the whole vector is
            // examined.
            destOrientation = LGeoExtensions.PolygonOrientation.orientationClockwise;
            RingOrientation orientation = GetPolygonOrientation(polygonPoints);
            switch (orientation) {
                case RingOrientation.Clockwise:
                    destOrientation = LGeoExtensions.PolygonOrientation.orientationClockwise;
                    return true;
                case RingOrientation.CounterClockwise:
                    destOrientation = LGeoExtensions.PolygonOrientation.orientationCounterclock;
                    return true;
                case RingOrientation.Unknown:
                default:
                    return false;
            }
        }

        enum RingOrientation {
            Unknown = 0,
            Clockwise = -1,
            CounterClockwise = 1
        }

        /// <summary>
        /// Looks at the turn at the leftmost and at the rightmost vertex, both of which lie on the
        /// convex hull, so the local turn there gives the orientation of the whole ring.
        /// </summary>
        private static RingOrientation GetPolygonOrientation(LGeoCoordinateVector points) {
            // Needs a closed ring: at least three distinct points plus the repeated first point.
            if (points.Count < 4) {
                throw new ArgumentException(
                    "A polygon requires at least 4 points.");
            }
            if (points[0].X != points[points.Count - 1].X || points[0].Y != points[points.Count - 1].Y) {
                throw new ArgumentException(
                    "The array of points is not a polygon.  The first and last point must be identical.");
            }
            int max = 0;
            int min = 0;
            // Find the index of a known vertex on the hull
            // (from the point with the smallest x coordinate)
            for (int i = 1; i < points.Count; i++) {
                if (points[i].X < points[min].X) {
                    min = i;
                }
                if (points[i].X > points[max].X) {
                    max = i;
                }
            }
            // Use the slope to determine the direction.
            LGeoCoordinate prevPoint;
            // Index 0 and the last index are the same point in a closed ring, so the neighbours
            // wrap past the duplicate: the previous point of 0 is Count-2 and the next point of
            // the last is 1.
            if (min == 0) { 
                prevPoint = points[points.Count - 2];
            } else { prevPoint = points[min - 1]; }
            LGeoCoordinate point = points[min];
            LGeoCoordinate nextPoint;
            if (min == points.Count - 1) {
                nextPoint = points[1];
            } else { nextPoint = points[min + 1]; }
            // A vertical incoming edge gives infinity and a repeated point gives NaN; both fall
            // back to comparing the Y values directly.
            double slope = (point.Y - prevPoint.Y) / (point.X - prevPoint.X);
            RingOrientation orientation1;
            if (double.IsInfinity(slope) || double.IsNaN(slope)) {
                orientation1 = (RingOrientation)Math.Sign(prevPoint.Y - point.Y);
            }
            else {
                double dx = nextPoint.X - point.X;
                // Extends the incoming edge to the X of the next point; whether the next point
                // lies below or above that line gives the turn direction. Example: prev (0,0),
                // point (1,1), next (2,0): y = 2, and 2 - 0 is positive, giving CounterClockwise.
                double y = point.Y + slope * dx;
                orientation1 =
                    (RingOrientation)Math.Sign(y - nextPoint.Y);
            }

            // Find the same known vertex from the point with the largest x coordinate.
            if (max == 0) { 
                prevPoint = points[points.Count - 2];
            } else { prevPoint = points[max - 1]; }
            point = points[max];
            if (max == points.Count - 1) { 
                nextPoint = points[1];
            } else { nextPoint = points[max + 1]; }
            slope = (point.Y - prevPoint.Y) / (point.X - prevPoint.X);
            RingOrientation orientation2;
            if (double.IsInfinity(slope) || double.IsNaN(slope)) {
                orientation2 = (RingOrientation)Math.Sign(point.Y - prevPoint.Y);
            }
            else {
                double dx = nextPoint.X - point.X;
                double y = point.Y + slope * dx;
                // At the rightmost vertex the sign test is mirrored, so both checks report the
                // same orientation for the same ring.
                orientation2 = (RingOrientation)Math.Sign(nextPoint.Y - y);
            }
            // The rightmost vertex is used only when the leftmost one is collinear and gives no
            // sign.
            if (orientation1 == RingOrientation.Unknown) {
                return orientation2;
            } else { return orientation1; }
        }

        /// <summary>
        /// Offsets a Polygon on its outside or inside side (zero means inside!)
        /// </summary>
        /// <param name="destPolygon">das Ergebnis-Polygon</param>
        /// <param name="srcPolygon">das zu bearbeitende Polygon</param>
        /// <param name="offsetDirection">die Richtung des Offsets</param>
        /// <param name="offset">der Offset</param>
        /// <returns>true at success, otherwise false</returns>
        public static bool OffsetPolygon(ref LGeoMultiPolygon destPolygon, LGeoPolygon srcPolygon,
                                          LGeoExtensions.LGeoPolygonOffsetDirection offsetDirection,
                                          double offset, LGeoExtensions.PolygonOrientation srcOrientation) {
            // Builds the offset as a set of strip polygons between each edge and its parallel
            // shifted by offset, then unions them into or subtracts them from the source polygon.
            double dDirectionAdder;        // Direction Adder: 90 or -90
            double dDirectionMultiplier;   // Direction Multiplier: 1 for Outside / Output Polygons, -1 for Inside / Input
            int nNumPoints;             // Number of Points in the Polygon
            int nIndex1;                // variable Index
            int nIndex2;                // variable Index
            LGeoCoordinate offsetPoint1;             // X-Y Coordinates of the first Offset Point
            LGeoCoordinate offsetPoint2;             // X-Y Coordinates of the second Offset Point
            LGeoCoordinate shiftPoint;              // temp Variable
            double dirAngle;            // current Direction Angle
            double oldDirAngle;         // old Direction Angle
            double diffAngle = 0.0;
            LGeoExtensions.LGeoBufferDirection bufferDirection;   // side of the offset contour
            GpcWrapper.GpcOperation gpcOperation;      // GPC Clip Operation
            List<GpcWrapper.Vertex> polygonLine = new List<GpcWrapper.Vertex>();
            List<GpcWrapper.Vertex> offsetLine = new List<GpcWrapper.Vertex>();
            double dAngle;
            List<LGeoMultiPolygon> newPolygons = new List<LGeoMultiPolygon>();

            // Get the Offset Operator (Inset/Outset)
            if (offsetDirection == LGeoExtensions.LGeoPolygonOffsetDirection.offsetInset) {
                gpcOperation = GpcWrapper.GpcOperation.Difference;
                // The perpendicular side depends on ring orientation: inset is the right-hand side
                // of a clockwise ring, so the edge direction is turned +90 there and -90 for a
                // counterclockwise ring.
                dDirectionAdder = (srcOrientation == LGeoExtensions.PolygonOrientation.orientationClockwise) ? 90 : -90;
                dDirectionMultiplier = (srcOrientation == LGeoExtensions.PolygonOrientation.orientationClockwise) ? 1 : -1;
                bufferDirection = (srcOrientation == LGeoExtensions.PolygonOrientation.orientationClockwise) ? LGeoExtensions.LGeoBufferDirection.bufferLeft : LGeoExtensions.LGeoBufferDirection.bufferRight;
            } else {
                gpcOperation = GpcWrapper.GpcOperation.Union;
                dDirectionAdder = (srcOrientation == LGeoExtensions.PolygonOrientation.orientationClockwise) ? -90 : 90;
                dDirectionMultiplier = (srcOrientation == LGeoExtensions.PolygonOrientation.orientationClockwise) ? -1 : 1;
                bufferDirection = (srcOrientation == LGeoExtensions.PolygonOrientation.orientationClockwise) ? LGeoExtensions.LGeoBufferDirection.bufferRight : LGeoExtensions.LGeoBufferDirection.bufferLeft;
            }

            // Get the number of Points: a closed ring walks its closing edge twice, before the loop
            // and again as the loop's last edge, because that second pass joins its last corner.
            if ((srcPolygon.Coordinates[0].X == srcPolygon.Coordinates[srcPolygon.Coordinates.Count - 1].X) &&
                (srcPolygon.Coordinates[0].Y == srcPolygon.Coordinates[srcPolygon.Coordinates.Count - 1].Y)) {
                nNumPoints = srcPolygon.Coordinates.Count + 1;
                nIndex1 = srcPolygon.Coordinates.Count - 2;
                nIndex2 = 0;
            } else {
                nNumPoints = srcPolygon.Coordinates.Count + 1;
                nIndex1 = srcPolygon.Coordinates.Count - 1;
                nIndex2 = 0;
            }


            // Erste Offset-Linie zwischen letztem und erstem Stützpunkt bestimmen
            // Create the First Inset Line
            // - Between the first and last Point of the Polygon as first  
            // Copy in ResultPolygon 
            destPolygon.Polygons.Add(srcPolygon);
            dirAngle = LGeoGradBerechnungen.WinkelZwischenZweiPunkten(srcPolygon.Coordinates[nIndex1].X,
                                                                         srcPolygon.Coordinates[nIndex1].Y,
                                                                         srcPolygon.Coordinates[nIndex2].X,
                                                                         srcPolygon.Coordinates[nIndex2].Y);
            LGeoGradBerechnungen.KoordinatePlusOffset(srcPolygon.Coordinates[nIndex1].X, srcPolygon.Coordinates[nIndex1].Y,
                                                     dirAngle + dDirectionAdder,
                                                     offset, out offsetPoint1.X, out offsetPoint1.Y);
            LGeoGradBerechnungen.KoordinatePlusOffset(srcPolygon.Coordinates[nIndex2].X, srcPolygon.Coordinates[nIndex2].Y,
                                                     dirAngle + dDirectionAdder,
                                                     offset, out offsetPoint2.X, out offsetPoint2.Y);

            // Add new points to the Polygons
            LGeoPolygon newPolygon;
            polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex1].X, srcPolygon.Coordinates[nIndex1].Y));
            polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex2].X, srcPolygon.Coordinates[nIndex2].Y));
            offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
            offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
            oldDirAngle = dirAngle;   // Richtungswinkel der Strecke speichern

            // alle weiteren Stützpunkte bearbeiten
            for (int i = 1; i < nNumPoints - 1; i++) {
                // nIndex2 is incremented here, so nIndex1 always differs from it; that test never
                // skips an edge, and repeated points are not filtered as they are in BufferLine.
                nIndex1 = nIndex2++;
                if (nIndex1 != nIndex2) {
                    // Richtungswinkel und Offsetpunkte neu berechnen
                    dirAngle = LGeoGradBerechnungen.WinkelZwischenZweiPunkten(srcPolygon.Coordinates[nIndex1].X,
                                                                                 srcPolygon.Coordinates[nIndex1].Y,
                                                                                 srcPolygon.Coordinates[nIndex2].X,
                                                                                 srcPolygon.Coordinates[nIndex2].Y);
                    LGeoGradBerechnungen.KoordinatePlusOffset(srcPolygon.Coordinates[nIndex1].X, srcPolygon.Coordinates[nIndex1].Y,
                                                             dirAngle + dDirectionAdder,
                                                             offset, out offsetPoint1.X, out offsetPoint1.Y);
                    LGeoGradBerechnungen.KoordinatePlusOffset(srcPolygon.Coordinates[nIndex2].X, srcPolygon.Coordinates[nIndex2].Y,
                                                             dirAngle + dDirectionAdder,
                                                             offset, out offsetPoint2.X, out offsetPoint2.Y);
                    diffAngle = RelativWinkel(oldDirAngle, dirAngle);

                    // A turn toward the concave side makes neighbouring strips overlap, so the
                    // current strip is closed and a new one starts with this edge.
                    if ((bufferDirection == LGeoExtensions.LGeoBufferDirection.bufferRight) &&
                        (diffAngle < -NOCLIP_ANGLE_DEVIATION)) {   // auf der Clipseite ist Winkeldifferenz immer negativ
                        if ((polygonLine.Count + offsetLine.Count) >= 3) {
                            newPolygon = new LGeoPolygon();
                            LGeoBerechnungen.AddOffsetContour(ref newPolygon, polygonLine, offsetLine);
                            AddPolygonToList(ref newPolygons, newPolygon);
                        }
                        // neuen Konturpolygonzug anfangen
                        polygonLine.Clear();
                        offsetLine.Clear();
                        polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex1].X, srcPolygon.Coordinates[nIndex1].Y));
                        polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex2].X, srcPolygon.Coordinates[nIndex2].Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    } else if ((bufferDirection == LGeoExtensions.LGeoBufferDirection.bufferLeft) &&
                               (diffAngle < -NOCLIP_ANGLE_DEVIATION)) {   // auf der Clipseite ist Winkeldifferenz immer negativ
                        polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex2].X, srcPolygon.Coordinates[nIndex2].Y));
                        // A turn toward the convex side leaves a wedge between the strips; it is
                        // filled with arc points around the corner vertex, at most
                        // StartFacetAngle degrees apart. Example: a 40 degree turn gives faces =
                        // 2 and steps of 40 / 3, about 13.3 degrees.
                        if ((StartFacetAngle > 0) && (Math.Abs(diffAngle) > StartFacetAngle)) {
                            int faces = (int)(Math.Abs(diffAngle) / StartFacetAngle);
                            double diff = Math.Abs(diffAngle) / (faces + 1);
                            dAngle = NormWinkel(oldDirAngle + dDirectionAdder);
                            for (int j = 0; j < faces; j++) {
                                dAngle = NormWinkel(dAngle + (diff * -dDirectionMultiplier));
                                LGeoGradBerechnungen.KoordinatePlusOffset(srcPolygon.Coordinates[nIndex1].X,
                                                                         srcPolygon.Coordinates[nIndex1].Y,
                                                                         dAngle,
                                                                         offset, out shiftPoint.X, out shiftPoint.Y);
                                offsetLine.Add(new GpcWrapper.Vertex(shiftPoint.X, shiftPoint.Y));
                            }
                        }
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    } else if ((bufferDirection == LGeoExtensions.LGeoBufferDirection.bufferRight) &&
                               (diffAngle > NOCLIP_ANGLE_DEVIATION)) {   // auf der Clipseite ist Winkeldifferenz immer positiv
                        polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex2].X, srcPolygon.Coordinates[nIndex2].Y));
                        if ((StartFacetAngle > 0) && (Math.Abs(diffAngle) > StartFacetAngle)) {
                            int faces = (int)(Math.Abs(diffAngle) / StartFacetAngle);
                            double diff = Math.Abs(diffAngle) / (faces + 1);
                            dAngle = NormWinkel(oldDirAngle + dDirectionAdder);
                            for (int j = 0; j < faces; j++) {
                                dAngle = NormWinkel(dAngle + (diff * -dDirectionMultiplier));
                                LGeoGradBerechnungen.KoordinatePlusOffset(srcPolygon.Coordinates[nIndex1].X,
                                                                         srcPolygon.Coordinates[nIndex1].Y,
                                                                         dAngle,
                                                                         offset, out shiftPoint.X, out shiftPoint.Y);
                                offsetLine.Add(new GpcWrapper.Vertex(shiftPoint.X, shiftPoint.Y));
                            }
                        }
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    } else if ((bufferDirection == LGeoExtensions.LGeoBufferDirection.bufferLeft) &&
                               (diffAngle > NOCLIP_ANGLE_DEVIATION)) {   // auf der Clipseite ist Winkeldifferenz immer positiv
                        if ((polygonLine.Count + offsetLine.Count) >= 3) {
                            newPolygon = new LGeoPolygon();
                            LGeoBerechnungen.AddOffsetContour(ref newPolygon, polygonLine, offsetLine);
                            AddPolygonToList(ref newPolygons, newPolygon);
                        }
                        // neuen Konturpolygonzug anfangen
                        polygonLine.Clear();
                        offsetLine.Clear();
                        polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex1].X, srcPolygon.Coordinates[nIndex1].Y));
                        polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex2].X, srcPolygon.Coordinates[nIndex2].Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    } else {
                        polygonLine.Add(new GpcWrapper.Vertex(srcPolygon.Coordinates[nIndex2].X, srcPolygon.Coordinates[nIndex2].Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    }
                    oldDirAngle = dirAngle;
                }
            }
            // A closed ring that never split is one strip that opened with the closing edge and
            // ends with its second pass; the opening copy goes, as even-odd filling would cancel
            // the band of an edge covered twice.
            if ((newPolygons.Count == 0) && polygonLine[1].Equals(polygonLine[polygonLine.Count - 1])) {
                polygonLine.RemoveAt(0);
                offsetLine.RemoveAt(0);
            }
            // A strip needs at least three vertices to be a polygon; smaller leftovers are
            // dropped.
            if ((polygonLine.Count + offsetLine.Count) >= 3) {
                newPolygon = new LGeoPolygon();
                LGeoBerechnungen.AddOffsetContour(ref newPolygon, polygonLine, offsetLine);
                AddPolygonToList(ref newPolygons, newPolygon);
            }

            // Each group holds strips whose bounding boxes do not overlap, which is what
            // AddPolygonToList ensures, and each group is clipped against the result in turn.
            foreach (LGeoMultiPolygon newPolygonList in newPolygons) {
                if (newPolygonList.Polygons.Count > 0) {
                    LGeoAlgorithmGPC.ClipPolygons(gpcOperation, ref destPolygon, newPolygonList);
                }
            }

            // Returns true on every path; clip failures are not reported back here.
            return true;  // successfull
        }

        /// <summary>
        /// Aggregates OffsetLine and PolygonLine into the nearly final new Polygon
        /// </summary>
        /// <param name="PolygonLine">Geometry Array of old Polygon</param>
        /// <param name="OffsetLine">Geometry Array of the new Offset Polygon</param>
        private static void AddOffsetContour(ref LGeoPolygon destPolygon, List<GpcWrapper.Vertex> polygonLine,
                                       List<GpcWrapper.Vertex> offsetLine) {
            // The strip is the source edges forward followed by the offset points backward, which
            // closes it into one ring without a crossing.
            foreach (GpcWrapper.Vertex vertex in polygonLine) {
                destPolygon.Coordinates.Add(vertex.X, vertex.Y);
            }
            for (int i = offsetLine.Count - 1; i >= 0; i--) {
                destPolygon.Coordinates.Add(offsetLine[i].X, offsetLine[i].Y);
            }
        }

        /// <summary>
        /// Puts a strip into the first group where its bounding box meets no member's box, or opens
        /// a new group, so that no two strips in a group overlap.
        /// </summary>
        private static void AddPolygonToList(ref List<LGeoMultiPolygon> destList, LGeoPolygon newPoly) {
            bool isInPolygon;
            LGeoMultiPolygon newMultiPoly;
            foreach (LGeoMultiPolygon polygon in destList) {
                isInPolygon = false;
                foreach (LGeoPolygon tpoly in polygon.Polygons) {
                    if (tpoly.Coordinates.Boundbox.HasIntersection(newPoly.Coordinates.Boundbox)) {
                        isInPolygon = true;
                        break;
                    }
                }
                if (!isInPolygon) {
                    polygon.Polygons.Add(newPoly);
                    return;
                }
            }
            newMultiPoly = new LGeoMultiPolygon();
            newMultiPoly.Polygons.Add(newPoly);
            destList.Add(newMultiPoly);
        }

        /// <summary>
        /// Offset the Polygon to its inside (Offset value is zero);
        /// look from direction of the outher contour to its inner contour
        /// </summary>
        /// <param name="destPolygon">das Ergebnis-Polygon</param>
        /// <param name="srcPolygon">das zu bearbeitende Polygon</param>
        /// <param name="offsetDirection">die Offsetrichtung</param>
        /// <param name="offset">der Offset</param>
        /// <param name="srcOrientation">die Ausrichtung der Polygonkontur im Uhrzeigersinn oder (counter clock) Uhrzeigerrückwärtssinn</param>
        /// <returns>true bei Erfolg, andernfalls flase</returns>
        public static bool InsetPolygon(ref LGeoMultiPolygon destPolygon, LGeoPolygon srcPolygon,
                                          LGeoExtensions.LGeoPolygonOffsetDirection offsetDirection,
                                          double offset, LGeoExtensions.PolygonOrientation srcOrientation) {
            // The orientation is given, so the offset is made directly.
            return OffsetPolygon(ref destPolygon, srcPolygon, offsetDirection, offset, srcOrientation);
        }

        /// <summary>
        /// Offset the Polygon to its inside (Offset value is zero);
        /// look from direction of the outher contour to its inner contour
        /// </summary>
        /// <param name="destPolygon">das Ergebnis-Polygon</param>
        /// <param name="srcPolygon">das zu bearbeitende Polygon</param>
        /// <param name="offset">der Offset</param>
        /// <returns>true bei Erfolg, andernfalls flase</returns>
        public static bool InsetPolygon(ref LGeoMultiPolygon destPolygon, LGeoPolygon srcPolygon, double offset) {
            LGeoExtensions.PolygonOrientation orientation = LGeoExtensions.PolygonOrientation.orientationClockwise;
            // Orientation is found first because OffsetPolygon picks the offset side from it; a
            // ring of fewer than four points or one that is not closed throws instead of returning
            // false.
            if (GetPolygonOrientation(srcPolygon.Coordinates, out orientation) == false) { return false; }
            return OffsetPolygon(ref destPolygon, srcPolygon, LGeoExtensions.LGeoPolygonOffsetDirection.offsetInset, offset, orientation);
        }




        /// <summary>
        /// Offset the Polygon to its outside (Offset value is zero);
        /// look from direction of the outher contour to its inner contour
        /// uses gpcwapper to determine the outher contour direction.
        /// </summary>
        /// <param name="destPolygon">das Ergebnis-Polygon</param>
        /// <param name="srcPolygon">das zu bearbeitende Polygon</param>
        /// <param name="offset">der Offset</param>
        /// <returns>true bei Erfolg, andernfalls flase</returns>
        public static bool OutsetPolygon(ref LGeoMultiPolygon destPolygon, LGeoPolygon srcPolygon, double offset) {
            LGeoExtensions.PolygonOrientation orientation = LGeoExtensions.PolygonOrientation.orientationClockwise;
            if (GetPolygonOrientation(srcPolygon.Coordinates, out orientation) == false) { return false; }
            return OffsetPolygon(ref destPolygon, srcPolygon, LGeoExtensions.LGeoPolygonOffsetDirection.offsetOutset, offset, orientation);
        }

        /// <summary>
        /// Builds a one-sided buffer along an open line from strips between each segment and its
        /// offset copy, unioned into destPolygon. Needs at least two coordinates.
        /// </summary>
        public static bool BufferLine(ref LGeoMultiPolygon destPolygon, LGeoCoordinateVector coordinates,
                                      double offset, LGeoExtensions.LGeoBufferDirection direction) {
            double dDirectionAdder = (direction == LGeoExtensions.LGeoBufferDirection.bufferRight) ? -90 : 90;
            double dDirectionMultiplier = (direction == LGeoExtensions.LGeoBufferDirection.bufferRight) ? -1 : 1;
            int nIndex1 = 0;
            int nIndex2 = 1;
            LGeoCoordinate offsetPoint1;             // X-Y Coordinates of the first Offset Point
            LGeoCoordinate offsetPoint2;             // X-Y Coordinates of the second Offset Point
            LGeoCoordinate shiftPoint;              // temp Variable
            double dirAngle;            // current Direction Angle
            double oldDirAngle;         // old Direction Angle
            double diffAngle = 0.0;
            int nNumPoints = coordinates.Count;
            List<GpcWrapper.Vertex> polygonLine = new List<GpcWrapper.Vertex>();
            List<GpcWrapper.Vertex> offsetLine = new List<GpcWrapper.Vertex>();
            double dAngle;
            List<LGeoMultiPolygon> newPolygons = new List<LGeoMultiPolygon>();
            dirAngle = LGeoGradBerechnungen.WinkelZwischenZweiPunkten(coordinates[nIndex1].X,
                                                                 coordinates[nIndex1].Y,
                                                                 coordinates[nIndex2].X,
                                                                 coordinates[nIndex2].Y);
            LGeoGradBerechnungen.KoordinatePlusOffset(coordinates[nIndex1].X, coordinates[nIndex1].Y,
                                                     dirAngle + dDirectionAdder,
                                                     offset, out offsetPoint1.X, out offsetPoint1.Y);
            LGeoGradBerechnungen.KoordinatePlusOffset(coordinates[nIndex2].X, coordinates[nIndex2].Y,
                                                     dirAngle + dDirectionAdder,
                                                     offset, out offsetPoint2.X, out offsetPoint2.Y);

            // Add new points to the Polygons
            LGeoPolygon newPolygon;
            // The first strip begins with the whole first segment and its offset copy.
            polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex1].X, coordinates[nIndex1].Y));
            polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex2].X, coordinates[nIndex2].Y));
            offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
            offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
            oldDirAngle = dirAngle;   // Richtungswinkel der Strecke speichern

            // alle weiteren Stützpunkte bearbeiten
            for (int i = 1; i < nNumPoints - 1; i++) {
                nIndex1 = nIndex2++;
                // Repeated consecutive points are skipped; they would give no direction angle, and
                // oldDirAngle stays the angle of the last real segment.
                if ((coordinates[nIndex1].X != coordinates[nIndex2].X) ||
                    (coordinates[nIndex1].Y != coordinates[nIndex2].Y)) {
                    // Richtungswinkel und Offsetpunkte neu berechnen
                    dirAngle = LGeoGradBerechnungen.WinkelZwischenZweiPunkten(coordinates[nIndex1].X,
                                                                                 coordinates[nIndex1].Y,
                                                                                 coordinates[nIndex2].X,
                                                                                 coordinates[nIndex2].Y);
                    LGeoGradBerechnungen.KoordinatePlusOffset(coordinates[nIndex1].X, coordinates[nIndex1].Y,
                                                             dirAngle + dDirectionAdder,
                                                             offset, out offsetPoint1.X, out offsetPoint1.Y);
                    LGeoGradBerechnungen.KoordinatePlusOffset(coordinates[nIndex2].X, coordinates[nIndex2].Y,
                                                             dirAngle + dDirectionAdder,
                                                             offset, out offsetPoint2.X, out offsetPoint2.Y);
                    diffAngle = RelativWinkel(oldDirAngle, dirAngle);

                    if ((direction == LGeoExtensions.LGeoBufferDirection.bufferRight) &&
                        (diffAngle < -NOCLIP_ANGLE_DEVIATION)) {   // auf der Clipseite ist Winkeldifferenz immer negativ
                        if ((polygonLine.Count + offsetLine.Count) >= 3) {
                            newPolygon = new LGeoPolygon();
                            LGeoBerechnungen.AddOffsetContour(ref newPolygon, polygonLine, offsetLine);
                            AddPolygonToList(ref newPolygons, newPolygon);
                        }
                        // neuen Konturpolygonzug anfangen
                        polygonLine.Clear();
                        offsetLine.Clear();
                        polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex1].X, coordinates[nIndex1].Y));
                        polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex2].X, coordinates[nIndex2].Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    } else if ((direction == LGeoExtensions.LGeoBufferDirection.bufferLeft) &&
                               (diffAngle < -NOCLIP_ANGLE_DEVIATION)) {   // auf der Clipseite ist Winkeldifferenz immer negativ
                        polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex2].X, coordinates[nIndex2].Y));
                        if ((StartFacetAngle > 0) && (Math.Abs(diffAngle) > StartFacetAngle)) {
                            int faces = (int)(Math.Abs(diffAngle) / StartFacetAngle);
                            double diff = Math.Abs(diffAngle) / (faces + 1);
                            dAngle = NormWinkel(oldDirAngle + dDirectionAdder);
                            for (int j = 0; j < faces; j++) {
                                dAngle = NormWinkel(dAngle + (diff * -dDirectionMultiplier));
                                LGeoGradBerechnungen.KoordinatePlusOffset(coordinates[nIndex1].X,
                                                                         coordinates[nIndex1].Y,
                                                                         dAngle,
                                                                         offset, out shiftPoint.X, out shiftPoint.Y);
                                offsetLine.Add(new GpcWrapper.Vertex(shiftPoint.X, shiftPoint.Y));
                            }
                        }
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    } else if ((direction == LGeoExtensions.LGeoBufferDirection.bufferLeft) &&
                               (diffAngle > NOCLIP_ANGLE_DEVIATION)) {   // auf der Clipseite ist Winkeldifferenz immer positiv
                        if ((polygonLine.Count + offsetLine.Count) >= 3) {
                            newPolygon = new LGeoPolygon();
                            LGeoBerechnungen.AddOffsetContour(ref newPolygon, polygonLine, offsetLine);
                            AddPolygonToList(ref newPolygons, newPolygon);
                        }
                        // neuen Konturpolygonzug anfangen
                        polygonLine.Clear();
                        offsetLine.Clear();
                        polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex1].X, coordinates[nIndex1].Y));
                        polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex2].X, coordinates[nIndex2].Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    } else if ((direction == LGeoExtensions.LGeoBufferDirection.bufferRight) &&
                               (diffAngle > NOCLIP_ANGLE_DEVIATION)) {   // auf der Clipseite ist Winkeldifferenz immer positiv
                        polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex2].X, coordinates[nIndex2].Y));
                        if ((StartFacetAngle > 0) && (Math.Abs(diffAngle) > StartFacetAngle)) {
                            int faces = (int)(Math.Abs(diffAngle) / StartFacetAngle);
                            double diff = Math.Abs(diffAngle) / (faces + 1);
                            dAngle = NormWinkel(oldDirAngle + dDirectionAdder);
                            for (int j = 0; j < faces; j++) {
                                dAngle = NormWinkel(dAngle + (diff * -dDirectionMultiplier));
                                LGeoGradBerechnungen.KoordinatePlusOffset(coordinates[nIndex1].X,
                                                                         coordinates[nIndex1].Y,
                                                                         dAngle,
                                                                         offset, out shiftPoint.X, out shiftPoint.Y);
                                offsetLine.Add(new GpcWrapper.Vertex(shiftPoint.X, shiftPoint.Y));
                            }
                        }
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint1.X, offsetPoint1.Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    } else {
                        polygonLine.Add(new GpcWrapper.Vertex(coordinates[nIndex2].X, coordinates[nIndex2].Y));
                        offsetLine.Add(new GpcWrapper.Vertex(offsetPoint2.X, offsetPoint2.Y));
                    }
                    oldDirAngle = dirAngle;
                }
            }
            if ((polygonLine.Count + offsetLine.Count) >= 3) {
                newPolygon = new LGeoPolygon();
                LGeoBerechnungen.AddOffsetContour(ref newPolygon, polygonLine, offsetLine);
                AddPolygonToList(ref newPolygons, newPolygon);
            }

            foreach (LGeoMultiPolygon newPolygonList in newPolygons) {
                if (newPolygonList.Polygons.Count > 0) {
                    LGeoAlgorithmGPC.ClipPolygons(GpcWrapper.GpcOperation.Union, ref destPolygon, newPolygonList);
                }
            }
            return true;
        }

        /// <summary>
        /// Prüft, ob ein Punkt im Polygon liegt
        /// </summary>
        /// <param name="polygon">das Polygon, 1. und letzter Punkt müssen identisch sein</param>
        /// <param name="pointX">x-koordinate des Punktes</param>
        /// <param name="pointY">y-koordinate des Punktes</param>
        /// <returns>true falls der Punkt im Polygon liegt</returns>
        public static bool PointInPolygon(LGeoCoordinateVector polygon, double pointX, double pointY) {
            // Even-odd ray casting: each edge crossed by a horizontal ray to the left of the point
            // flips the result. A point exactly on an edge can go either way.
            bool bOddNodes = false;
            int j = polygon.Count - 1;
            for (int i = 0; i < polygon.Count; i++) {
                // The asymmetric < and >= test counts a vertex on the ray only once and keeps
                // horizontal edges out, so the division below never sees a zero denominator.
                if ((polygon[i].Y < pointY && polygon[j].Y >= pointY)
                    || (polygon[j].Y < pointY && polygon[i].Y >= pointY)) {
                    if ((polygon[i].X + (pointY - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) * (polygon[j].X - polygon[i].X)) < pointX) {
                        bOddNodes = !bOddNodes;
                    }
                }
                j = i;
            }
            return bOddNodes;
        }
        /// <summary>
        /// Maximum arc step in degrees used to fill convex corners; zero or less turns the filling
        /// off.
        /// </summary>
        static double StartFacetAngle = 15;
    }
}
