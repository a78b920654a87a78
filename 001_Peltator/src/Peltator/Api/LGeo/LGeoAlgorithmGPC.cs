using System;
using GpcWrapper;

namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Class for geometric operations.
    /// </summary>
    internal static class LGeoAlgorithmGPC
    {
        /// <summary>
        /// Copies the first count coordinates into a new contour; count must not exceed the number
        /// of coordinates.
        /// </summary>
        private static void GpcPolygonAddContour(ref GpcWrapper.Polygon gpcPolygon, LGeoCoordinateVector coords, int count, bool isHole)
        {
            // form GPC contour for appropriate insertion
            VertexList vertexList = new VertexList();
            vertexList.NofVertices = count;
            vertexList.Vertex = new GpcWrapper.Vertex[count];
            for (int i = 0; i < count; i++)
            {
                vertexList.Vertex[i] = new GpcWrapper.Vertex();
                vertexList.Vertex[i].X = coords[i].X;
                vertexList.Vertex[i].Y = coords[i].Y;
            }
            // insert formed contour
            gpcPolygon.AddContour(vertexList, isHole);
        }
        /// <summary>
        /// Create GPC polygon representing data from LGeo polygon.
        /// </summary>
        /// <param name="lgeoPolygon">the source LGeo polygon</param>
        /// <param name="gpcPolygon">the destination GPC polygon</param>
        private static void FillMultiPolygonToGpcPolygon(LGeoMultiPolygon lgeoPolygon, ref GpcWrapper.Polygon gpcPolygon)
        {
            // zero out destination polygon
            gpcPolygon.Contour = null;
            // All three fields are reset, so contours from an earlier fill are not kept.
            gpcPolygon.ContourIsHole = null;
            gpcPolygon.NofContours = 0;

            foreach (LGeoPolygon polygon in lgeoPolygon.Polygons)
            {
                // Empty rings are skipped, so GPC contour indexes can differ from Polygons
                // indexes.
                if (polygon.Coordinates.Count > 0)
                {
                    GpcPolygonAddContour(ref gpcPolygon, polygon.Coordinates, polygon.Coordinates.Count, polygon.IsHole);
                }
            }
        }
        /// <summary>
        /// Create LGeo polygon representing data in GPC polygon.
        /// </summary>
        /// <param name="gpcPolygon">the source GPC polygon</param>
        /// <param name="lgeoPolygon">the destination LGeo polygon</param>
        private static void FillGpcPolygonToMultiPolygon(GpcWrapper.Polygon gpcPolygon, ref LGeoMultiPolygon lgeoPolygon)
        {
            // Clearing first makes the result replace the target's polygons rather than extend
            // them.
            lgeoPolygon.Polygons.Clear();
            for (int contourIndex = 0; contourIndex < gpcPolygon.NofContours; contourIndex++)
            {
                LGeoCoordinateVector coords = new LGeoCoordinateVector();
                for (int j = 0; j < gpcPolygon.Contour[contourIndex].NofVertices; j++)
                {
                    coords.Add(gpcPolygon.Contour[contourIndex].Vertex[j].X, gpcPolygon.Contour[contourIndex].Vertex[j].Y);
                }
                // Each contour keeps its hole flag, so holes remain holes after the operation.
                lgeoPolygon.Polygons.Add(coords, gpcPolygon.ContourIsHole[contourIndex]);
            }
        }
        /// <summary>
        /// Perform specified set operation for polygon and clipping polygon.
        /// </summary>
        /// <param name="operation">the set operation</param>
        /// <param name="polygon">the source and destination polygon</param>
        /// <param name="clipPolygon">the clipping polygon</param>
        public static void ClipPolygons(GpcOperation operation, ref LGeoMultiPolygon polygon, LGeoMultiPolygon clipPolygon)
        {
            // For a union or xor an empty subject takes the clip polygon's Polygons directly and
            // skips GPC; a difference or intersection with it goes through GPC and stays empty.
            if ((polygon.Polygons.Count == 0) && ((operation == GpcOperation.Union) || (operation == GpcOperation.XOr)))
            {
                polygon.Polygons = clipPolygon.Polygons;
                return;
            }
            // Step 1: Create objects in GPC format for clip / subject polygons
            GpcWrapper.Polygon p1 = new GpcWrapper.Polygon();
            GpcWrapper.Polygon p2 = new GpcWrapper.Polygon();

            // polygon is the subject and clipPolygon the clip, so order matters for operations
            // such as difference.
            FillMultiPolygonToGpcPolygon(polygon, ref p1);
            FillMultiPolygonToGpcPolygon(clipPolygon, ref p2);

            // Step 2: Perform set operation
            GpcWrapper.Polygon p3 = p1.Clip(operation, p2);

            // Step 3: Return result to .NET friendly world
            FillGpcPolygonToMultiPolygon(p3, ref polygon);
        }
        private static void ClipPolygon(GpcOperation operation, ref LGeoMultiPolygon polygon, LGeoCoordinateVector coord, bool isHole)
        {
        }
    }
}
