/*
 * Reads Well-Known Binary geometry into an LGeoObjectCollection, keeping only the X and Y of each
 * coordinate. Parse reads the byte-order byte and geometry type from a header and picks a
 * coordinate-reader delegate from the type's thousands range (XY, Z, M or ZM). It then dispatches
 * to a per-shape parser, which builds the LGeo object and recalculates its bounding box. Byte
 * order and the delegate are passed down as arguments rather than stored, so members of multi
 * geometries reuse the outer header's values, while geometry collections re-enter Parse and read a
 * fresh header for each member.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Peltator.Api.LGeo.LGeoWKBParser
{
    /// <summary>
    /// Supports WKB:
    /// Point, LineString, Polygon, MultiPoint, MultiLineString, MultiPolygon, GeometryCollection
    /// and also XY, XYZ, XYM and XYZM extensions.
    /// </summary>
    public static class WKBParser
    {
        /// <summary>
        /// Shared signature of the four coordinate readers; each reads a point count and then that
        /// many points, returning only X and Y.
        /// </summary>
        private delegate LGeoCoordinate[] ReadCoordinatesFunc(BinaryReader reader, WkbByteOrder byteOrder);
        /// <summary>
        /// Reads one bare point with no count prefix, so it cannot use the delegate directly; the
        /// delegate's identity only tells it how many trailing doubles to consume.
        /// </summary>
        private static LGeoCoordinate ParsePoint(BinaryReader reader, WkbByteOrder byteOrder, ReadCoordinatesFunc readFunc)
        {
            var point = new LGeoCoordinate(ReadDouble(reader, byteOrder), ReadDouble(reader, byteOrder));
            // Z and M values follow X and Y; they are read and dropped as in ReadCoordinatesZ/M/ZM.
            if (readFunc != (ReadCoordinatesFunc)ReadCoordinates) ReadDouble(reader, byteOrder);
            // Only ZM carries a fourth double, so a ZM point consumes 32 bytes in total and an XY
            // point 16.
            if (readFunc == (ReadCoordinatesFunc)ReadCoordinatesZM) ReadDouble(reader, byteOrder);
            return point;
        }

        /// <summary>
        /// The delegate reads the count and the coordinates; the bounding box is recomputed
        /// afterwards so that it covers the coordinates just added.
        /// </summary>
        private static LGeoLine ParseLineString(BinaryReader reader, WkbByteOrder byteOrder, ReadCoordinatesFunc readFunc)
        {
            var line = new LGeoLine(readFunc(reader, byteOrder));
            line.Coordinates.RecalcBoundbox();
            return line;
        }

        /// <summary>
        /// Returns a single-member LGeoMultiPolygon; each ring is a counted coordinate list read by
        /// the delegate.
        /// </summary>
        private static LGeoMultiPolygon ParsePolygon(BinaryReader reader, WkbByteOrder byteOrder, ReadCoordinatesFunc readFunc)
        {
            var poly = new LGeoMultiPolygon();
            var numRings = ReadUInt32(reader, byteOrder);
            for (var i = 0; i < numRings; i++)
            {
                // In WKB the first ring is the exterior shell and later rings are interior, so the
                // flag is false only for ring 0.
                poly.Polygons.Add(readFunc(reader, byteOrder), i != 0);
            }

            poly.Polygons.RecalcBoundbox();
            return poly;
        }

        /// <summary>
        /// Each member is a full WKB point with its own header; its byte-order byte and type are
        /// consumed and ignored, and the outer byteOrder and readFunc are applied instead.
        /// </summary>
        private static LGeoMultiPoint ParseMultiPoint(BinaryReader reader, WkbByteOrder byteOrder, ReadCoordinatesFunc readFunc)
        {
            var point = new LGeoMultiPoint();
            var numPoints = ReadUInt32(reader, byteOrder);
            for (var i = 0; i < numPoints; i++)
            {
                // Skips the member's byte-order byte, then its geometry type on the next line,
                // leaving the reader at the member's coordinates.
                reader.ReadByte();
                ReadUInt32(reader, byteOrder);
                point.Coordinates.Add(ParsePoint(reader, byteOrder, readFunc));
            }

            point.Coordinates.RecalcBoundbox();
            return point;
        }

        /// <summary>
        /// Like ParseMultiPoint, it discards each member's header and reads the line body with the
        /// outer byte order and delegate.
        /// </summary>
        private static LGeoMultiLine ParseMultiLineString(BinaryReader reader, WkbByteOrder byteOrder, ReadCoordinatesFunc readFunc)
        {
            var line = new LGeoMultiLine();
            var numLineStrings = ReadUInt32(reader, byteOrder);
            for (var i = 0; i < numLineStrings; i++)
            {
                reader.ReadByte();
                ReadUInt32(reader, byteOrder);
                line.Lines.Add(ParseLineString(reader, byteOrder, readFunc));
            }

            line.Lines.RecalcBoundbox();
            return line;
        }

        /// <summary>
        /// Each polygon becomes its own LGeoMultiPolygon, so the caller adds them to the collection
        /// one by one rather than as a single object.
        /// </summary>
        private static IEnumerable<LGeoMultiPolygon> ParseMultiPolygon(BinaryReader reader, WkbByteOrder byteOrder, ReadCoordinatesFunc readFunc)
        {
            var polygons = new List<LGeoMultiPolygon>();
            var numPolygons = ReadUInt32(reader, byteOrder);
            for (var i = 0; i < numPolygons; i++)
            {
                reader.ReadByte();
                ReadUInt32(reader, byteOrder);
                polygons.Add(ParsePolygon(reader, byteOrder, readFunc));
            }

            return polygons;
        }
        /// <summary>
        /// Wrapping the array in a MemoryStream gives a seekable stream, which lets ReadPointCount
        /// check counts against the bytes left.
        /// </summary>
        public static void Parse(LGeoObjectCollection coll, byte[] wkb)
        {
            using (var memStream = new MemoryStream(wkb))
            using (var reader = new BinaryReader(memStream))
                Parse(coll, reader);
        }

        /// <summary>
        /// Consumes exactly one geometry from the reader's current position, adding one object to
        /// coll, or several for multipolygons and collections.
        /// </summary>
        public static void Parse(LGeoObjectCollection coll, BinaryReader reader)
        {
            // The byte order is read as a raw byte before anything else, because every later
            // multi-byte read depends on it.
            var byteOrder = reader.ReadByte();
            if (!Enum.IsDefined(typeof(WkbByteOrder), byteOrder))
                throw new ArgumentException("Byte order not recognized");

            // The type is itself read in the header's byte order; for example, an Xdr header
            // containing type 1002 selects ReadCoordinatesZ for a LineString.
            var geomType = ReadUInt32(reader, (WkbByteOrder)byteOrder);
            if (!Enum.IsDefined(typeof(WkbGeometryType), geomType))
                throw new ArgumentException("Geometry type not recognized");

            var readFunc = new ReadCoordinatesFunc(ReadCoordinates);
            // Types below 1000 are XY, the 1000s add Z, the 2000s add M and 3000 to 3007 add both,
            // matching the dimension offsets of extended WKB.
            if (geomType < 1000)
                readFunc = ReadCoordinates;
            else if (geomType >= 1000 && geomType < 2000)
                readFunc = ReadCoordinatesZ;
            else if (geomType >= 2000 && geomType < 3000)
                readFunc = ReadCoordinatesM;
            else if (geomType >= 3000 && geomType <= 3007)
                readFunc = ReadCoordinatesZM;

            switch ((WkbGeometryType)geomType)
            {
                case WkbGeometryType.WkbPoint:
                case WkbGeometryType.WkbPoint_Z:
                case WkbGeometryType.WkbPoint_M:
                case WkbGeometryType.WkbPoint_ZM:
                    var pt = ParsePoint(reader, (WkbByteOrder)byteOrder, readFunc);
                    // Any Z or M value has already been dropped, so only X and Y reach the point
                    // object.
                    coll.Add(new LGeoPoint(pt.X, pt.Y));
                    break;

                case WkbGeometryType.WkbLineString:
                case WkbGeometryType.WkbLineString_Z:
                case WkbGeometryType.WkbLineString_M:
                case WkbGeometryType.WkbLineString_ZM:
                    coll.Add(ParseLineString(reader, (WkbByteOrder)byteOrder, readFunc));
                    break;

                case WkbGeometryType.WkbPolygon:
                case WkbGeometryType.WkbPolygon_Z:
                case WkbGeometryType.WkbPolygon_M:
                case WkbGeometryType.WkbPolygon_ZM:
                    coll.Add(ParsePolygon(reader, (WkbByteOrder)byteOrder, readFunc));
                    break;

                case WkbGeometryType.WkbMultiPolygon:
                case WkbGeometryType.WkbMultiPolygon_Z:
                case WkbGeometryType.WkbMultiPolygon_M:
                case WkbGeometryType.WkbMultiPolygon_ZM:
                    // Each parsed polygon is added in order, so one WKB multipolygon with n
                    // members yields n entries in coll.
                    foreach (var multipolygon in ParseMultiPolygon(reader, (WkbByteOrder)byteOrder, readFunc))
                        coll.Add(multipolygon);
                    break;

                case WkbGeometryType.WkbMultiPoint:
                case WkbGeometryType.WkbMultiPoint_Z:
                case WkbGeometryType.WkbMultiPoint_M:
                case WkbGeometryType.WkbMultiPoint_ZM:
                    coll.Add(ParseMultiPoint(reader, (WkbByteOrder)byteOrder, readFunc));
                    break;

                case WkbGeometryType.WkbMultiLineString:
                case WkbGeometryType.WkbMultiLineString_Z:
                case WkbGeometryType.WkbMultiLineString_M:
                case WkbGeometryType.WkbMultiLineString_ZM:
                    coll.Add(ParseMultiLineString(reader, (WkbByteOrder)byteOrder, readFunc));
                    break;

                case WkbGeometryType.WkbGeometryCollection:
                case WkbGeometryType.WkbGeometryCollection_Z:
                case WkbGeometryType.WkbGeometryCollection_M:
                case WkbGeometryType.WkbGeometryCollection_ZM:
                    // Unlike the other multi types, each member is parsed recursively with its own
                    // byte order and dimension, and a nested collection recurses again.
                    var numGeometries = ReadUInt32(reader, (WkbByteOrder)byteOrder);

                    for (int i = 0; i < numGeometries; i++)
                        Parse(coll, reader);

                    break;

                default:
                    // Reached for a type value that the enum defines but no case above handles.
                    throw new Exception("Unsupported type");
            }
        }

        /// <summary>
        /// BinaryReader always reads little-endian, so for Xdr input the bytes are flipped back;
        /// for example, stream bytes 00 00 00 03 are first read as 0x03000000 and become 3 after
        /// the reverse.
        /// </summary>
        private static uint ReadUInt32(BinaryReader reader, WkbByteOrder byteOrder)
        {
            if (byteOrder == WkbByteOrder.Xdr)
            {
                // big endian, reverse bytes
                var bytes = BitConverter.GetBytes(reader.ReadUInt32());
                Array.Reverse(bytes);
                return BitConverter.ToUInt32(bytes, 0);
            }
            return reader.ReadUInt32();
        }

        /// <summary>
        /// Same swap as ReadUInt32, applied to the eight bytes of a double.
        /// </summary>
        private static double ReadDouble(BinaryReader reader, WkbByteOrder byteOrder)
        {
            if (byteOrder == WkbByteOrder.Xdr)
            {
                var bytes = BitConverter.GetBytes(reader.ReadDouble());
                Array.Reverse(bytes);
                return BitConverter.ToDouble(bytes, 0);
            }
            return reader.ReadDouble();
        }

        /// <summary>
        /// Reads a point count and, on a seekable stream, rejects it before any array is allocated
        /// if the remaining bytes cannot hold that many points.
        /// </summary>
        private static uint ReadPointCount(BinaryReader reader, WkbByteOrder byteOrder, int bytesPerPoint)
        {
            var numPoints = ReadUInt32(reader, byteOrder);
            var stream = reader.BaseStream;
            if (stream.CanSeek)
            {
                // Clamped at zero so that a position past the end yields a limit of zero points
                // rather than a negative number.
                var remaining = Math.Max(0L, stream.Length - stream.Position);
                // For example, with 100 bytes left and 16 bytes per point, at most 6 points fit,
                // so a count of 7 throws; on a non-seekable stream the count is accepted
                // unchecked.
                if (numPoints > remaining / bytesPerPoint)
                    throw new EndOfStreamException("Point count exceeds available data");
            }
            return numPoints;
        }

        /// <summary>
        /// Plain XY layout: two doubles per point, X first, then Y.
        /// </summary>
        private static LGeoCoordinate[] ReadCoordinates(BinaryReader reader, WkbByteOrder byteOrder)
        {
            var numPoints = ReadPointCount(reader, byteOrder, 16);
            var points = new LGeoCoordinate[numPoints];

            for (var i = 0; i < numPoints; i++)
                points[i] = new LGeoCoordinate(ReadDouble(reader, byteOrder), ReadDouble(reader, byteOrder));

            return points;
        }

        /// <summary>
        /// XYZ layout: X, Y and Z per point; Z is read only to advance the stream, so each point
        /// takes 24 bytes.
        /// </summary>
        private static LGeoCoordinate[] ReadCoordinatesZ(BinaryReader reader, WkbByteOrder byteOrder)
        {
            var numPoints = ReadPointCount(reader, byteOrder, 24);
            var points = new LGeoCoordinate[numPoints];

            for (var i = 0; i < numPoints; i++)
            {
                points[i] = new LGeoCoordinate(ReadDouble(reader, byteOrder), ReadDouble(reader, byteOrder));
                ReadDouble(reader, byteOrder);
            }

            return points;
        }

        /// <summary>
        /// XYM layout has the same 24-byte size and handling as Z, so the M value is read and
        /// dropped.
        /// </summary>
        private static LGeoCoordinate[] ReadCoordinatesM(BinaryReader reader, WkbByteOrder byteOrder)
        {
            var numPoints = ReadPointCount(reader, byteOrder, 24);
            var points = new LGeoCoordinate[numPoints];

            for (var i = 0; i < numPoints; i++)
            {
                points[i] = new LGeoCoordinate(ReadDouble(reader, byteOrder), ReadDouble(reader, byteOrder));
                ReadDouble(reader, byteOrder);
            }

            return points;
        }

        /// <summary>
        /// XYZM layout: two trailing doubles per point are consumed and discarded.
        /// </summary>
        private static LGeoCoordinate[] ReadCoordinatesZM(BinaryReader reader, WkbByteOrder byteOrder)
        {
            // Four doubles of 8 bytes each give 32 bytes per point for the size check.
            var numPoints = ReadPointCount(reader, byteOrder, 32);
            var points = new LGeoCoordinate[numPoints];

            for (var i = 0; i < numPoints; i++)
            {
                points[i] = new LGeoCoordinate(ReadDouble(reader, byteOrder), ReadDouble(reader, byteOrder));
                ReadDouble(reader, byteOrder);
                ReadDouble(reader, byteOrder);
            }

            return points;
        }
    }
}
