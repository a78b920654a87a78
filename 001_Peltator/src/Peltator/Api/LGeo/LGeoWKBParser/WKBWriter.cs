using System;
using System.IO;
using System.Text;
using Peltator.Api.LGeo;


namespace Peltator.Api.LGeo.LGeoWKBParser
{
    /// <summary>
    /// WKB Writer
    /// </summary>
    public static class WKBWriter
    {
        /// <summary>
        /// Schreibt ein LGeo MultiPolygon in ein WKB
        /// </summary>
        /// <param name="mp">das LGeo Multipolygon</param>
        /// <param name="wkbByteOrder">ByteOrder</param>
        /// <returns>das erstellte WKB-Byte-Array</returns>
        public static byte[] Write(LGeoMultiPolygon mp, WkbByteOrder wkbByteOrder)
        {
            // A WKB Polygon has one outer ring, so several outer rings are written as a
            // MultiPolygon whose members are each outer ring with the holes that follow it.
            var members = new System.Collections.Generic.List<LGeoMultiPolygon>();
            foreach (LGeoPolygon polygon in mp.Polygons)
            {
                // A new member starts at each outer ring, and also at the first ring if that is a
                // hole; holes join the member before them. For example, outer A, hole a, outer B
                // gives {A, a} and {B}.
                if (!polygon.IsHole || members.Count == 0) members.Add(new LGeoMultiPolygon());
                members[members.Count - 1].Polygons.Add(polygon);
            }
            // With one member or none, the input is written as a single Polygon whose ring count
            // includes holes and whose first ring counts as the outer ring. No polygons gives a
            // Polygon with a ring count of 0.
            if (members.Count > 1) return Write(members.ToArray(), wkbByteOrder);

            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter bWriter = new BinaryWriter(memoryStream);

            //Write byteorder
            bWriter.Write((byte)wkbByteOrder);

            //Write geometry type
            WriteType(WkbGeometryType.WkbPolygon, bWriter, wkbByteOrder);

            //Number of lineStrings
            Int32 numLineStrings = mp.Polygons.Count;

            //Write number of lineStrings
            WriteUInt32((UInt32)numLineStrings, bWriter, wkbByteOrder);

            //Write lineStrings
            for (Int32 i = 0; i < mp.Polygons.Count; i++)
                WriteLineString(mp.Polygons[i].Coordinates, bWriter, wkbByteOrder);

            return memoryStream.ToArray();
        }

        /// <summary>
        /// Schreibt eine Linekollektion in ein WKB
        /// </summary>
        /// <param name="lines">Linien Kollektion</param>
        /// <param name="wkbByteOrder">Bytereihenfolge im Array</param>
        /// <returns>WKB Array</returns>
        public static byte[] Write(LGeoLineCollection lines, WkbByteOrder wkbByteOrder)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter bWriter = new BinaryWriter(memoryStream);

            //Write bytee order
            bWriter.Write((byte)wkbByteOrder);

            //Write geometry type
            WriteType(WkbGeometryType.WkbMultiLineString, bWriter, wkbByteOrder);

            //Number of lineStrings
            Int32 numLineStrings = lines.Count;

            //Write number of lineStrings
            WriteUInt32((UInt32)numLineStrings, bWriter, wkbByteOrder);

            //Write lineStrings
            foreach (LGeoLine Line in lines)
            {
                // Unlike polygon rings, each line in a MultiLineString carries its own byte order
                // and type header, as WKB does for member geometries.
                bWriter.Write((byte)wkbByteOrder);

                //Write geometry type
                WriteType(WkbGeometryType.WkbLineString, bWriter, wkbByteOrder);

                WriteLineString(Line.Coordinates, bWriter, wkbByteOrder);
            }

            return memoryStream.ToArray();
        }

        /// <summary>
        /// Schreibt eine Linie in ein WKB
        /// </summary>
        public static byte[] Write(LGeoLine line, WkbByteOrder wkbByteOrder)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter bWriter = new BinaryWriter(memoryStream);

            //Write byteorder
            bWriter.Write((byte)wkbByteOrder);

            //Write geometry type
            WriteType(WkbGeometryType.WkbLineString, bWriter, wkbByteOrder);

            //Write linestring
            WriteLineString(line.Coordinates, bWriter, wkbByteOrder);

            return memoryStream.ToArray();
        }

        /// <summary>
        /// Schreibt ein Array von LGeoMultipolygons in ein WKB
        /// </summary>
        /// <param name="mp">das LGeo Multipolygon</param>
        /// <param name="wkbByteOrder">ByteOrder</param>
        /// <returns>das erstellte WKB-Byte-Array</returns>
        public static byte[] Write(LGeoMultiPolygon[] mp, WkbByteOrder wkbByteOrder)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter bWriter = new BinaryWriter(memoryStream);

            //Write byteorder
            bWriter.Write((byte)wkbByteOrder);

            //Write geometry type
            WriteType(WkbGeometryType.WkbMultiPolygon, bWriter, wkbByteOrder);

            //Write number of polygons
            WriteUInt32((UInt32)mp.Length, bWriter, wkbByteOrder);

            //Write lineStrings
            foreach(LGeoMultiPolygon MultiPolygon in mp)
            {
                //Each member is a Polygon with its own byteorder and geometry type
                bWriter.Write((byte)wkbByteOrder);
                WriteType(WkbGeometryType.WkbPolygon, bWriter, wkbByteOrder);

                //Number of lineStrings
                Int32 numLineStrings = MultiPolygon.Polygons.Count;

                //Write number of lineStrings
                WriteUInt32((UInt32)numLineStrings, bWriter, wkbByteOrder);

                //Write lineStrings
                for (Int32 i = 0; i < MultiPolygon.Polygons.Count; i++)
                    WriteLineString(MultiPolygon.Polygons[i].Coordinates, bWriter, wkbByteOrder);

            }
            return memoryStream.ToArray();
        }

        #region Write methodes

        /// <summary>
        /// Schreibt den Typ
        /// </summary>
        /// <param name="type">der Typ</param>
        /// <param name="bWriter">der BinaryWriter</param>
        private static void WriteType(WkbGeometryType type, BinaryWriter bWriter, WkbByteOrder byteorder)
        {
            WriteUInt32((UInt32)type, bWriter, byteorder);
        }

        /// <summary>
        /// Schreibt  einen Linestring
        /// </summary>
        /// <param name="ls">die Punkte des Linestrings</param>
        /// <param name="bWriter">der BinaryWriter</param>
        private static void WriteLineString(LGeoCoordinateVector ls, BinaryWriter bWriter, WkbByteOrder byteorder)
        {
            // A ring or line is its point count followed by X then Y for each point, written as
            // doubles. With 0 points only the count is written.
            WriteUInt32((UInt32)ls.Count, bWriter, byteorder);
            foreach (LGeoCoordinate Point in ls)
                //Write Point
                WritePoint(Point, bWriter, byteorder);
        }

        /// <summary>
        /// Schreibt einen Punkt
        /// </summary>
        /// <param name="point">der Punkt</param>
        /// <param name="bWriter">der BinaryWriter</param>
        private static void WritePoint(LGeoCoordinate point, BinaryWriter bWriter, WkbByteOrder byteorder)
        {
            WriteDouble(point.X, bWriter, byteorder);
            WriteDouble(point.Y, bWriter, byteorder);
        }
        #endregion

        #region ReadWrite

        /// <summary>
        /// BinaryWriter always writes little-endian, so Xdr reverses the bytes first. On a
        /// little-endian host, 3 goes out as 00 00 00 03 instead of 03 00 00 00.
        /// </summary>
        private static void WriteUInt32(UInt32 value, BinaryWriter writer, WkbByteOrder byteOrder)
        {
            if (byteOrder == WkbByteOrder.Xdr)
            {
                //4 Byte Wert
                Byte[] locValue = BitConverter.GetBytes(value);
                Array.Reverse(locValue);
                writer.Write(BitConverter.ToUInt32(locValue, 0));
            }
            else
            {
                writer.Write(value);
            }
        }

        /// <summary>
        /// Applies the same reversal to the 8 bytes of a double, giving big-endian output for Xdr
        /// on a little-endian host.
        /// </summary>
        private static void WriteDouble(Double value, BinaryWriter writer, WkbByteOrder byteOrder)
        {
            //Je nach Bytereihenfolge Wert entsprechend in den BinaryWriter schreiben
            if (byteOrder == WkbByteOrder.Xdr)
            {
                Byte[] Value = BitConverter.GetBytes(value);
                Array.Reverse(Value);
                writer.Write(BitConverter.ToDouble(Value, 0));
            } 
            else
            {
                writer.Write(value);
            }
        }
        #endregion
    }
}
