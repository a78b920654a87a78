/*
 * Defines the two Well-Known Binary enums: byte order, with Xdr as 0 and Ndr as 1, and a uint
 * geometry type code. Type codes combine a base shape with a dimension offset.
 */
namespace Peltator.Api.LGeo.LGeoWKBParser
{
    /// ISO Well-Known Binary endian value.
    public enum WkbByteOrder : byte
    {
        /// Big endian
        Xdr,
        /// Little endian
        Ndr
    }

    /// <summary>
    /// ISO Well-Known Binary geometry type.
    /// </summary>
    public enum WkbGeometryType : uint
    {
        /// <summary>
        /// Base shapes are 0 to 7 with no dimension suffix.
        /// </summary>
        WkbGeometry = 0u,
        WkbPoint = 1u,
        WkbLineString = 2u,
        WkbPolygon = 3u,
        WkbMultiPoint = 4u,
        WkbMultiLineString = 5u,
        WkbMultiPolygon = 6u,
        WkbGeometryCollection = 7u,
        /// <summary>
        /// Adding 1000 marks Z, 2000 M and 3000 ZM; e.g. 3006 % 1000 = 6 gives the multipolygon
        /// shape and 3006 / 1000 = 3 gives ZM.
        /// </summary>
        WkbGeometry_Z = 1000u,
        WkbPoint_Z = 1001u,
        WkbLineString_Z = 1002u,
        WkbPolygon_Z = 1003u,
        WkbMultiPoint_Z = 1004u,
        WkbMultiLineString_Z = 1005u,
        WkbMultiPolygon_Z = 1006u,
        WkbGeometryCollection_Z = 1007u,
        WkbGeometry_M = 2000u,
        WkbPoint_M = 2001u,
        WkbLineString_M = 2002u,
        WkbPolygon_M = 2003u,
        WkbMultiPoint_M = 2004u,
        WkbMultiLineString_M = 2005u,
        WkbMultiPolygon_M = 2006u,
        WkbGeometryCollection_M = 2007u,
        WkbGeometry_ZM = 3000u,
        WkbPoint_ZM = 3001u,
        WkbLineString_ZM = 3002u,
        WkbPolygon_ZM = 3003u,
        WkbMultiPoint_ZM = 3004u,
        WkbMultiLineString_ZM = 3005u,
        WkbMultiPolygon_ZM = 3006u,
        WkbGeometryCollection_ZM = 3007u,
    }
}
