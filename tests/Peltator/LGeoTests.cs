/*
 * Exercises the geometry library with xUnit facts. The facts cover multipolygons, lines and points
 * with attributes, bounding boxes that follow adds and removes, and treatment grids and maps. They
 * also cover geodesic distance, bearing and offset on WGS84 degrees, polygon orientation, inset,
 * outset and buffer, GPC clipping, Cohen–Sutherland line clipping and a WKB round trip. Small
 * helpers turn flat number lists into rings and lay out metric shapes through
 * KoordinatePlusOffset, so area checks can be stated in square metres. Each fact builds its own
 * objects, so no state passes between them.
 */
using System;
using System.IO;
using System.Linq;
using GpcWrapper;
using Peltator.Android.LGeo;
using Peltator.Api.LGeo;
using Peltator.Api.LGeo.LGeoWKBParser;
using Xunit;

namespace GalriRo.Tests.Peltator
{
    /// <summary>
    /// Geometry, treatment maps, geodesy, polygon algorithms, line clipping, WKB.
    /// </summary>
    public class LGeoTests
    {
        static LGeoCoordinate C(double x, double y) { return new LGeoCoordinate(x, y); }

        static LGeoCoordinate[] Ring(params double[] xy)
        {
            // Pairs up a flat x, y list into coordinates; an odd trailing value is dropped by the
            // integer halving, and a ring is closed only if the caller repeats the first pair.
            return Enumerable.Range(0, xy.Length / 2).Select(i => C(xy[2 * i], xy[2 * i + 1])).ToArray();
        }

        /// <summary>A closed, clockwise square of the given side in metres at 10°E 50°N.</summary>
        static LGeoPolygon Square(double metres)
        {
            double ex, ey, nex, ney, nx, ny;
            // Bearing 90 is east and 0 is north, as L3 checks with a point due east; the
            // north-east corner is reached by going north from the east corner.
            LGeoGradBerechnungen.KoordinatePlusOffset(10, 50, 90, metres, out ex, out ey);
            LGeoGradBerechnungen.KoordinatePlusOffset(ex, ey, 0, metres, out nex, out ney);
            LGeoGradBerechnungen.KoordinatePlusOffset(10, 50, 0, metres, out nx, out ny);
            // South-west, north-west, north-east, south-east and back to south-west walks the
            // square clockwise with x east and y north; repeating the first point closes the ring.
            return new LGeoPolygon(new[] { C(10, 50), C(nx, ny), C(nex, ney), C(ex, ey), C(10, 50) });
        }

        /// <summary>
        /// The result is in square metres, as the 100 m square's 10000 m² check shows.
        /// </summary>
        static double Area(LGeoMultiPolygon mp) { return LGeoGradBerechnungen.BerechneFlaeche(mp); }

        [Fact]
        public void L1_GeometryWithAttributesAndBoundingBoxes()
        {
            var field = new LGeoMultiPolygon();
            field.Polygons.Add(Ring(0, 0, 0, 4, 4, 4, 4, 0, 0, 0));
            // The true flag marks this inner ring as a hole; it lies inside the outer 0..4 ring,
            // so the box checked below is the outer ring's.
            field.Polygons.Add(new LGeoPolygon(Ring(1, 1, 2, 1, 2, 2, 1, 1), true));
            field.Attributes.Add("name", "north field");
            field.Attributes.Add("sown", new LGeoDateTime { year = 2024, month = 4, day = 2 });
            var objects = new LGeoObjectCollection();
            objects.Add(field);
            objects.Add(new LGeoPoint(5, 6));
            objects.Add(new LGeoLine(Ring(-1, 0, 0, 9)));

            // ObjectList keeps insertion order, and GetTyp reports each object's kind.
            Assert.Equal(new[] { LGeoObjectType.lgeoMultiPolygon, LGeoObjectType.lgeoPoint, LGeoObjectType.lgeoLine },
                objects.ObjectList.Select(o => o.GetTyp()).ToArray());
            var box = field.Polygons.BoundBox;
            Assert.Equal(new[] { 0.0, 4, 0, 4 }, new[] { box.MinX, box.MaxX, box.MinY, box.MaxY });
            var sown = field.Attributes.Cast<LGeoAttribute>().Single(a => a.Key == "sown");
            Assert.Equal(LGeoDatatypeEnum.lgeoDateTime, sown.DataType);
            Assert.Equal(2024, sown.DateTime.year);
            // Adding the collection to itself takes the count from 2 to 4, so duplicate keys are
            // kept.
            field.Attributes.AddRange(field.Attributes);
            Assert.Equal(4, field.Attributes.Count);
        }

        [Fact]
        public void L1_BoundingBoxesFollowRemoveAndClear()
        {
            var polygons = new LGeoPolygonCollection();
            polygons.Add(Ring(0, 0, 0, 1, 1, 1, 0, 0));
            polygons.Add(Ring(5, 5, 5, 9, 9, 9, 5, 5));
            Assert.Equal(9, polygons.BoundBox.MaxX);
            // Removing the far square brings MaxX back from 9 to 1, so the box is recomputed, not
            // only grown.
            polygons.RemoveAt(1);
            Assert.Equal(1, polygons.BoundBox.MaxX);
            polygons.Clear();
            // Once cleared, the box intersects nothing, not even itself.
            Assert.False(polygons.BoundBox.HasIntersection(polygons.BoundBox));
            // A ring added as a hole still widens the new box, to MaxX 3.
            polygons.Add(Ring(2, 2, 2, 3, 3, 3, 2, 2), true);
            Assert.Equal(3, polygons.BoundBox.MaxX);

            var zones = new LGeoTreatmentPolygonCollection();
            zones.Add(new LGeoTreatmentPolygon(new LGeoPolygon(Ring(0, 0, 0, 1, 1, 1, 0, 0)), new LGeoTreatmentZone()));
            zones.Clear();
            // Treatment polygon collections empty their box on Clear the same way.
            Assert.False(zones.BoundBox.HasIntersection(zones.BoundBox));
        }

        [Fact]
        public void L2_TreatmentGridAndMap()
        {
            var grid = new LGeoTreatmentGrid();
            // The asserted box traces the arguments: MaxX 10.006 = 10 + 3 × 0.002 and MaxY 50.002
            // = 50 + 2 × 0.001, so three cells of 0.002 run east and two of 0.001 run north from
            // (10, 50).
            Assert.True(grid.InitGrid(50, 10, 0.001, 0.002, 3, 2));
            grid.TreatmentZones.Add(new LGeoTreatmentZone { Code = 0, Value = 0 });
            grid.TreatmentZones.Add(new LGeoTreatmentZone { Code = 1, Value = 120.5, UnitName = "kg/ha" });
            // Row 1 gets the bytes 0, 1, 0, so only its middle cell carries the byte 1 that picks
            // the 120.5 kg/ha zone; that zone's list index and Code are both 1 here.
            grid.SetZoneRow(1, new byte[] { 0, 1, 0 });
            Assert.Equal(120.5, grid.GetZone(1, 1).Value);
            Assert.Equal(10.006, grid.BoundBox.MaxX, 9);
            Assert.Equal(50.002, grid.BoundBox.MaxY, 9);

            var map = new LGeoTreatmentMap();
            // The map's box comes from its polygons; this ring reaches latitude 51.
            map.TreatmentPolygons.Add(new LGeoTreatmentPolygon(new LGeoPolygon(Ring(10, 50, 10, 51, 11, 51, 10, 50)), grid.TreatmentZones[1]));
            Assert.Equal(51, map.BoundBox.MaxY);
        }

        [Fact]
        public void L3_GeodesyOnWgs84Degrees()
        {
            // A step of 0.01° along the 50° parallel is due east, a bearing of 90 to one decimal.
            Assert.Equal(90, LGeoGradBerechnungen.WinkelZwischenZweiPunkten(10, 50, 10.01, 50), 1);
            // One degree of latitude near 50°N is about 111 km, hence the 111000 to 111600 m
            // window.
            Assert.InRange(LGeoGradBerechnungen.DistanzZwischenZweiPunkten(10, 50, 10, 51), 111000, 111600);

            double x, y, fx, fy;
            // Both offsets go 1000 m on bearing 45; the exact result must lie 1000 m ±10 away on
            // bearing 45, and the fast one within 10 m of it.
            LGeoGradBerechnungen.KoordinatePlusOffset(10, 50, 45, 1000, out x, out y);
            LGeoGradBerechnungen.KoordinatePlusOffsetFast(10, 50, 45, 1000, out fx, out fy);
            Assert.Equal(1000, LGeoGradBerechnungen.DistanzZwischenZweiPunkten(10, 50, x, y), 10.0);
            Assert.Equal(45, LGeoGradBerechnungen.WinkelZwischenZweiPunkten(10, 50, x, y), 1);
            Assert.True(LGeoGradBerechnungen.DistanzZwischenZweiPunkten(x, y, fx, fy) < 10);

            // A point 100 m north of the middle of an east–west segment is 100 m from that line by
            // both the exact and the fast measure.
            LGeoGradBerechnungen.KoordinatePlusOffset(10.01, 50, 0, 100, out x, out y);
            Assert.Equal(100, LGeoGradBerechnungen.AbstandPunktGerade(10, 50, 10.02, 50, x, y), 1.0);
            Assert.Equal(100, LGeoGradBerechnungen.AbstandPunktGeradeFast(10, 50, 10.02, 50, x, y), 1.0);
            double lotX, lotY;
            // With plain planar numbers, the foot of the perpendicular from (5, 3) onto the line
            // through (0, 0) and (10, 0) is (5, 0).
            Assert.True(LGeoGradBerechnungen.PunktLotGerade(0, 0, 10, 0, 5, 3, out lotX, out lotY));
            Assert.Equal(new[] { 5.0, 0 }, new[] { lotX, lotY });

            double lat1, lon1, lat2, lon2;
            // The equator segment and the 20° meridian segment meet in two antipodal points,
            // latitude 0 at longitudes 20 and -160; sorting checks both without fixing which comes
            // first.
            LGeoGradBerechnungen.SchnittpunktGeraden(0, -10, 0, 10, -10, 20, 10, 20, out lat1, out lon1, out lat2, out lon2);
            Assert.Equal(new[] { 0.0, 0 }, new[] { Math.Round(lat1, 6), Math.Round(lat2, 6) });
            Assert.Equal(new[] { -160.0, 20 }, new[] { lon1, lon2 }.Select(l => Math.Round(l, 6)).OrderBy(l => l));
            // With the first segment's ends swapped, the order is pinned: the first output is
            // longitude 20 and the second -160.
            LGeoGradBerechnungen.SchnittpunktGeraden(0, 10, 0, -10, -10, 20, 10, 20, out lat1, out lon1, out lat2, out lon2);
            Assert.Equal(new[] { 20.0, -160 }, new[] { Math.Round(lon1, 6), Math.Round(lon2, 6) });

            // The tolerance for 100 m at 10°E 50°N is checked in degrees, to five decimals.
            Assert.Equal(0.00081, LGeoGradBerechnungen.GetToleranceGrad(10, 50, 100), 5);
            var square = new LGeoMultiPolygon();
            square.Polygons.Add(Square(100));
            // A 100 m square is 10000 m²; the window allows ±1 %.
            Assert.InRange(Area(square), 9900, 10100);
        }

        [Fact]
        public void L3_FastLookupsAtThePolesAndBeyond()
        {
            double x, y;
            // From the north pole, 1000 m due south lands about 0.009° lower, at 89.991; the south
            // pole mirrors this heading north.
            LGeoGradBerechnungen.KoordinatePlusOffsetFast(10, 90, 180, 1000, out x, out y);
            Assert.Equal(89.991, y, 3);
            LGeoGradBerechnungen.KoordinatePlusOffsetFast(10, -90, 0, 1000, out x, out y);
            Assert.Equal(-89.991, y, 3);
            // A latitude past 90 throws; Assert.Throws requires exactly System.Exception, not a
            // subtype.
            Assert.Throws<Exception>(() => LGeoGradBerechnungen.KoordinatePlusOffsetFast(10, 90.5, 0, 1, out x, out y));
        }

        [Fact]
        public void L4_PolygonAlgorithms()
        {
            var square = Square(100);
            LGeoExtensions.PolygonOrientation orientation;
            // The Square ring is reported clockwise, and the reported orientation is reused below
            // for the explicit inset overload.
            Assert.True(LGeoBerechnungen.GetPolygonOrientation(square.Coordinates, out orientation));
            Assert.Equal(LGeoExtensions.PolygonOrientation.orientationClockwise, orientation);
            // A step of 0.0005° east and north of the south-west corner is inside; the same step
            // taken west is outside.
            Assert.True(LGeoBerechnungen.PointInPolygon(square.Coordinates, 10.0005, 50.0005));
            Assert.False(LGeoBerechnungen.PointInPolygon(square.Coordinates, 9.9995, 50.0005));

            var inset = new LGeoMultiPolygon();
            // Insetting by 10 m leaves roughly an 80 m square, 6400 m², hence the 6350 to 6500
            // window.
            Assert.True(LGeoBerechnungen.InsetPolygon(ref inset, square, 10));
            Assert.InRange(Area(inset), 6350, 6500);
            var inset2 = new LGeoMultiPolygon();
            // The overload that takes direction and orientation must give the same area as the
            // short form, to six decimals.
            LGeoBerechnungen.InsetPolygon(ref inset2, square, LGeoExtensions.LGeoPolygonOffsetDirection.offsetInset, 10, orientation);
            Assert.Equal(Area(inset), Area(inset2), 6);
            Assert.True(inset.Polygons.BoundBox.MaxX < square.Coordinates.Boundbox.MaxX);

            var outset = new LGeoMultiPolygon();
            Assert.True(LGeoBerechnungen.OutsetPolygon(ref outset, square, 10));
            // The outset area must sit near 14400 m², the area of a 120 m square, between 14390
            // and 14450.
            Assert.InRange(Area(outset), 14390, 14450);
            for (int corner = 0; corner < 4; corner++)
            {
                // 7 m diagonally off each corner lies inside its rounded join.
                double x, y;
                // Bearings 225, 315, 45 and 135 point away from the south-west, north-west,
                // north-east and south-east corners in ring order, so each probe lies outside the
                // original square.
                LGeoGradBerechnungen.KoordinatePlusOffset(square.Coordinates[corner].X, square.Coordinates[corner].Y, (225 + 90 * corner) % 360, 7, out x, out y);
                Assert.True(outset.Polygons.Cast<LGeoPolygon>().Any(p => LGeoBerechnungen.PointInPolygon(p.Coordinates, x, y)), "corner " + corner);
            }

            var buffer = new LGeoMultiPolygon();
            var line = new LGeoCoordinateVector();
            line.AddRange(new[] { square.Coordinates[0], square.Coordinates[1] });
            // The line runs north along the west side, so a 10 m buffer to its left covers a 100 ×
            // 10 strip, 1000 m² within 20.
            Assert.True(LGeoBerechnungen.BufferLine(ref buffer, line, 10, LGeoExtensions.LGeoBufferDirection.bufferLeft));
            Assert.Equal(1000, Area(buffer), 20.0);
        }

        /// <summary>A clockwise L-shaped field (metres east, north of 10°E 50°N), its ring started at corner start.</summary>
        static LGeoPolygon LField(int start)
        {
            // The corners as east, north metre pairs are (0,0), (0,200), (100,200), (100,100),
            // (200,100) and (200,0); the L is 200 × 100 plus 100 × 100, 30000 m².
            double[] metres = { 0, 0, 0, 200, 100, 200, 100, 100, 200, 100, 200, 0 };
            // Seven indices taken mod 6 visit all six corners from start and repeat it, closing
            // the ring; start 4 gives corners 4, 5, 0, 1, 2, 3, 4.
            var corners = Enumerable.Range(0, 7).Select(i => (start + i) % 6).Select(i =>
            {
                double nx, ny, x, y;
                // Each corner is reached by going north first, then east from that point.
                LGeoGradBerechnungen.KoordinatePlusOffset(10, 50, 0, metres[2 * i + 1], out nx, out ny);
                LGeoGradBerechnungen.KoordinatePlusOffset(nx, ny, 90, metres[2 * i], out x, out y);
                return C(x, y);
            });
            return new LGeoPolygon(corners.ToArray());
        }

        [Fact]
        public void L4_InsetJoinsTheLastCornerFromAnyStart()
        {
            // From corner 4 the ring ends at the inner corner (100, 100), whose join the closing edge's second pass makes.
            var areas = new[] { 0, 4 }.Select(start =>
            {
                var inset = new LGeoMultiPolygon();
                Assert.True(LGeoBerechnungen.InsetPolygon(ref inset, LField(start), 10));
                return Area(inset);
            }).ToArray();
            // Only the ring's start differs, so both insets must enclose the same area within 1
            // m².
            Assert.Equal(areas[0], areas[1], 1.0);
        }

        static GpcWrapper.Polygon Gpc(params double[] xy)
        {
            // Builds one open contour straight from x, y pairs; unlike Ring's callers, the first
            // vertex is not repeated at the end.
            var contour = new VertexList { NofVertices = xy.Length / 2, Vertex = new Vertex[xy.Length / 2] };
            for (int i = 0; i < contour.NofVertices; i++) contour.Vertex[i] = new Vertex(xy[2 * i], xy[2 * i + 1]);
            var polygon = new GpcWrapper.Polygon();
            polygon.AddContour(contour, false);
            return polygon;
        }

        [Fact]
        public void L4_GpcClipFlagsHolesAndEmptyResults()
        {
            // Cutting the 1..2 square out of the 0..4 square leaves an outer contour and a hole,
            // in that order.
            var hole = Gpc(0, 0, 0, 4, 4, 4, 4, 0).Clip(GpcOperation.Difference, Gpc(1, 1, 1, 2, 2, 2, 2, 1));
            Assert.Equal(2, hole.NofContours);
            Assert.Equal(new[] { false, true }, hole.ContourIsHole);
            // The hole comes back with its first vertex repeated as the fifth, though each input
            // had four open vertices.
            Assert.Equal(hole.Contour[1].Vertex[0], hole.Contour[1].Vertex[4]);

            // Disjoint triangles intersect to nothing and unite into two separate contours.
            Assert.Equal(0, Gpc(0, 0, 0, 1, 1, 1).Clip(GpcOperation.Intersection, Gpc(5, 5, 5, 6, 6, 6)).NofContours);
            Assert.Equal(2, Gpc(0, 0, 0, 1, 1, 1).Clip(GpcOperation.Union, Gpc(5, 5, 5, 6, 6, 6)).NofContours);

            var clip = new LGeoMultiPolygon();
            clip.Polygons.Add(Ring(0, 0, 0, 1, 1, 1, 0, 0));
            var empty = new LGeoMultiPolygon();
            // Intersecting an empty subject with the clip yields no polygons and leaves the clip's
            // own ring in place.
            LGeoAlgorithmGPC.ClipPolygons(GpcOperation.Intersection, ref empty, clip);
            Assert.Equal(0, empty.Polygons.Count);
            Assert.Equal(1, clip.Polygons.Count);
        }

        [Fact]
        public void L4_OrientationRejectsOpenOrShortRings()
        {
            LGeoExtensions.PolygonOrientation orientation;
            // The first ring ends at (5, 5) instead of its start, so it is open; the second is
            // closed but has only two distinct points; both throw ArgumentException.
            Assert.Throws<ArgumentException>(() => LGeoBerechnungen.GetPolygonOrientation(new LGeoPolygon(Ring(0, 0, 1, 1, 0, 1, 5, 5)).Coordinates, out orientation));
            Assert.Throws<ArgumentException>(() => LGeoBerechnungen.GetPolygonOrientation(new LGeoPolygon(Ring(0, 0, 1, 1, 0, 0)).Coordinates, out orientation));
        }

        [Fact]
        public void L5_CohenSutherlandClipsToTheBox()
        {
            var box = new LGeoBoundbox();
            box.Set(0, 10, 0, 10);
            // The segment from (-5, 5) to (15, 10) rises 0.25 per unit. It enters at x = 0 with y
            // = 5 + 5 × 0.25 = 6.25 and leaves at x = 10 with y = 5 + 15 × 0.25 = 8.75.
            var clipped = CohenSutherland.CohenSutherlandLineClip(box, new LGeoLine(Ring(-5, 5, 15, 10)));
            Assert.Equal(new[] { 0, 6.25, 10, 8.75 }, new[] { clipped.Coordinates[0].X, clipped.Coordinates[0].Y, clipped.Coordinates[1].X, clipped.Coordinates[1].Y });
            // A segment lying wholly left of x = 0 gives null, not an empty line.
            Assert.Null(CohenSutherland.CohenSutherlandLineClip(box, new LGeoLine(Ring(-5, -5, -1, 20))));
        }

        static LGeoMultiPolygon[] ReadPolygons(byte[] wkb)
        {
            var coll = new LGeoObjectCollection();
            WKBParser.Parse(coll, wkb);
            // The Cast throws if the parser yields anything other than multipolygons.
            return coll.ObjectList.Cast<LGeoMultiPolygon>().ToArray();
        }

        [Fact]
        public void L6_WkbReadsBackWhatWasWritten()
        {
            var field = new LGeoMultiPolygon();
            field.Polygons.Add(Ring(0, 0, 0, 4, 4, 4, 4, 0, 0, 0));
            field.Polygons.Add(Ring(1, 1, 2, 1, 2, 2, 1, 1), true);
            // NDR is little-endian WKB; the hole flag and the hole's coordinates survive the round
            // trip.
            var back = ReadPolygons(WKBWriter.Write(field, WkbByteOrder.Ndr)).Single();
            Assert.Equal(new[] { false, true }, back.Polygons.Cast<LGeoPolygon>().Select(p => p.IsHole));
            Assert.Equal(field.Polygons[1].Coordinates.Cast<LGeoCoordinate>(), back.Polygons[1].Coordinates.Cast<LGeoCoordinate>());

            var other = new LGeoMultiPolygon();
            other.Polygons.Add(Ring(7, 7, 7, 8, 8, 8, 7, 7));
            // XDR is big-endian; two multipolygons written together read back as two members, with
            // 2 and 1 polygons.
            var members = ReadPolygons(WKBWriter.Write(new[] { field, other }, WkbByteOrder.Xdr));
            Assert.Equal(new[] { 2, 1 }, members.Select(m => m.Polygons.Count));
            Assert.Equal(8, members[1].Polygons.BoundBox.MaxY);

            // A third ring that is not a hole reads back as a separate member, so the single field
            // becomes two multipolygons: the shell with its hole, and this square.
            field.Polygons.Add(Ring(7, 7, 7, 8, 8, 8, 7, 7));
            Assert.Equal(new[] { 2, 1 }, ReadPolygons(WKBWriter.Write(field, WkbByteOrder.Xdr)).Select(m => m.Polygons.Count));

            var lines = new LGeoLineCollection();
            lines.Add(Ring(0, 0, 1, 1, 2, 0));
            var coll = new LGeoObjectCollection();
            WKBParser.Parse(coll, WKBWriter.Write(lines, WkbByteOrder.Ndr));
            // A line collection reads back as a multiline whose one line keeps all three points.
            Assert.Equal(3, ((LGeoMultiLine)coll.ObjectList[0]).Lines.Cast<LGeoLine>().Single().Coordinates.Count);
        }

        [Fact]
        public void L6_WkbPointsWithZAndMKeepTheStreamInStep()
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            // Hand-built WKB with a byte-order byte of 1, meaning NDR, matching BinaryWriter's
            // little-endian output; type 7 is a geometry collection with 3 members.
            w.Write((byte)1); w.Write(7u); w.Write(3u);
            // Type 1001 is a point with Z and 3001 a point with Z and M; 2004 is a multipoint with
            // M holding one 2001 point with M. The 99, 98 and 97 values are the extra ordinates
            // the parser must skip.
            w.Write((byte)1); w.Write(1001u); w.Write(1.0); w.Write(2.0); w.Write(99.0);
            w.Write((byte)1); w.Write(3001u); w.Write(3.0); w.Write(4.0); w.Write(99.0); w.Write(98.0);
            w.Write((byte)1); w.Write(2004u); w.Write(1u); w.Write((byte)1); w.Write(2001u); w.Write(5.0); w.Write(6.0); w.Write(97.0);
            var coll = new LGeoObjectCollection();
            WKBParser.Parse(coll, stream.ToArray());
            var points = coll.ObjectList.OfType<LGeoPoint>().Select(p => p.X + "," + p.Y)
                .Concat(coll.ObjectList.OfType<LGeoMultiPoint>().SelectMany(m => m.Coordinates.Cast<LGeoCoordinate>()).Select(c => c.X + "," + c.Y));
            // Only x and y are kept; if an extra ordinate were left unread, the next geometry
            // would be read from the wrong offset.
            Assert.Equal(new[] { "1,2", "3,4", "5,6" }, points);
        }

        [Fact]
        public void L6_WkbParserRejectsBadInput()
        {
            var coll = new LGeoObjectCollection();
            // A byte-order byte of 2 is neither 0 nor 1 and is rejected.
            Assert.Throws<ArgumentException>(() => WKBParser.Parse(coll, new byte[] { 2, 1, 0, 0, 0 }));
            // Type 99 is no known geometry type.
            Assert.Throws<ArgumentException>(() => WKBParser.Parse(coll, new byte[] { 1, 99, 0, 0, 0 }));
            // Type 2, a line string, claims 200 points, but the data stops after the count, so
            // reading runs past the end.
            Assert.Throws<EndOfStreamException>(() => WKBParser.Parse(coll, new byte[] { 1, 2, 0, 0, 0, 200, 0, 0, 0 }));
        }
    }
}
