/*
 * Builds a square field from geographic offsets, shrinks it with InsetPolygon, subtracts a strip
 * with the GPC clipper and round-trips the result through WKB, printing areas at each stage.
 * Rectangle makes closed rings from metre offsets. ToGpc and FromGpc move rings and their hole
 * flags between LGeoMultiPolygon and GpcWrapper.Polygon, so the difference can be taken with
 * Polygon.Clip and the result fed back to the LGeo area and WKB code.
 */
using System;
using GpcWrapper;
using Peltator.Api.LGeo;
using Peltator.Api.LGeo.LGeoWKBParser;

/// <summary>
/// A 100 m field at 10°E 50°N loses a 10 m headland (inset) and a 20 m track across its middle
/// (clip), is written as WKB and read back; the area of each part is printed.
/// </summary>
static class Program
{
    /// <summary>A closed rectangle, width east and height north in metres, from its south-west corner.</summary>
    static LGeoCoordinateVector Rectangle(double lon, double lat, double width, double height)
    {
        double ex, ey, nex, ney, nx, ny;
        // Bearing 90 moves east by the width to the south-east corner; the north-east corner is
        // then reached by moving north from that point, so each corner comes from its own offset
        // along a parallel or meridian.
        LGeoGradBerechnungen.KoordinatePlusOffset(lon, lat, 90, width, out ex, out ey);
        LGeoGradBerechnungen.KoordinatePlusOffset(ex, ey, 0, height, out nex, out ney);
        LGeoGradBerechnungen.KoordinatePlusOffset(lon, lat, 0, height, out nx, out ny);
        var ring = new LGeoCoordinateVector();
        // Corners go south-west, north-west, north-east, south-east, and the start is repeated so
        // the ring is closed.
        ring.AddRange(new[] { new LGeoCoordinate(lon, lat), new LGeoCoordinate(nx, ny), new LGeoCoordinate(nex, ney),
                              new LGeoCoordinate(ex, ey), new LGeoCoordinate(lon, lat) });
        return ring;
    }

    static GpcWrapper.Polygon ToGpc(LGeoMultiPolygon polygons)
    {
        var gpc = new GpcWrapper.Polygon();
        foreach (LGeoPolygon polygon in polygons)
        {
            // Every coordinate is copied, including a closing repeat of the first point if the
            // ring has one; the hole flag travels with the contour.
            var contour = new VertexList { NofVertices = polygon.Coordinates.Count, Vertex = new Vertex[polygon.Coordinates.Count] };
            for (int i = 0; i < contour.NofVertices; i++)
                contour.Vertex[i] = new Vertex(polygon.Coordinates[i].X, polygon.Coordinates[i].Y);
            gpc.AddContour(contour, polygon.IsHole);
        }
        return gpc;
    }

    static LGeoMultiPolygon FromGpc(GpcWrapper.Polygon gpc)
    {
        var polygons = new LGeoMultiPolygon();
        for (int c = 0; c < gpc.NofContours; c++)
        {
            var ring = new LGeoCoordinateVector();
            for (int i = 0; i < gpc.Contour[c].NofVertices; i++)
                ring.Add(gpc.Contour[c].Vertex[i].X, gpc.Contour[c].Vertex[i].Y);
            // Each GPC contour becomes one ring that keeps its hole flag, so holes survive the
            // round trip.
            polygons.Polygons.Add(ring, gpc.ContourIsHole[c]);
        }
        return polygons;
    }

    static void Main()
    {
        var field = new LGeoMultiPolygon();
        field.Polygons.Add(Rectangle(10, 50, 100, 100));
        Console.WriteLine("field:       {0,8:F0} m²", LGeoGradBerechnungen.BerechneFlaeche(field));

        var inner = new LGeoMultiPolygon();
        LGeoBerechnungen.InsetPolygon(ref inner, field.Polygons[0], 10);
        Console.WriteLine("inset 10 m:  {0,8:F0} m²", LGeoGradBerechnungen.BerechneFlaeche(inner));

        double trackLon, trackLat;
        // The strip's south edge lies 40 m north of the field's corner; at 20 m tall it spans 40
        // to 60 m, across the middle of the inset field, which runs from 10 to 90 m.
        LGeoGradBerechnungen.KoordinatePlusOffset(10, 50, 0, 40, out trackLon, out trackLat);
        var track = new LGeoMultiPolygon();
        // Starting 0.001° west of the field (about 70 m at 50°N) and running 200 m east, the strip
        // passes both side edges, so the difference splits the field: for an exact square inset,
        // 80 × 80 = 6400 m² minus an 80 × 20 strip leaves two rings of 80 × 30 = 2400 m².
        track.Polygons.Add(Rectangle(9.999, trackLat, 200, 20));
        var parts = FromGpc(ToGpc(inner).Clip(GpcOperation.Difference, ToGpc(track)));
        Console.WriteLine("minus track: {0,8:F0} m² in {1} rings", LGeoGradBerechnungen.BerechneFlaeche(parts), parts.Polygons.Count);

        // Ndr writes the WKB in little-endian byte order.
        byte[] wkb = WKBWriter.Write(parts, WkbByteOrder.Ndr);
        var read = new LGeoObjectCollection();
        WKBParser.Parse(read, wkb);
        Console.WriteLine("WKB: {0} bytes, read back as {1} polygons", wkb.Length, read.Count);
        // foreach casts each parsed object to LGeoMultiPolygon, so an object of another type would
        // throw InvalidCastException here.
        foreach (LGeoMultiPolygon part in read)
        {
            var box = part.Polygons.BoundBox;
            Console.WriteLine("  {0,8:F0} m²  lon {1:F5}..{2:F5}  lat {3:F5}..{4:F5}",
                LGeoGradBerechnungen.BerechneFlaeche(part), box.MinX, box.MaxX, box.MinY, box.MaxY);
        }
    }
}
