using System;
using Clipper2Lib;

namespace GpcWrapper
{
    /// <summary>
    /// A polygon of several contours. The boolean operations are handed on to Clipper2 with the
    /// even-odd fill rule, so the input hole flags are not needed; the result flags each contour
    /// from its orientation (a hole runs clockwise).
    /// </summary>
    public class Polygon
    {
        /// <summary>
        /// Decimal places kept by the clipper: 1e-8 degrees is about one millimetre.
        /// </summary>
        private const int Precision = 8;

        /// <summary>
        /// Gets or sets the number of contours.
        /// </summary>
        public int NofContours;
        /// <summary>
        /// Gets or sets whether each contour is a hole.
        /// </summary>
        public bool[] ContourIsHole;
        /// <summary>
        /// Gets or sets the contours.
        /// </summary>
        public VertexList[] Contour;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:GpcWrapper.Polygon"/> class.
        /// </summary>
        public Polygon()
        {
        }

        /// <summary>
        /// Appends a contour; the arrays may be null.
        /// </summary>
        public void AddContour(VertexList contour, bool isHole)
        {
            Array.Resize(ref Contour, NofContours + 1);
            Array.Resize(ref ContourIsHole, NofContours + 1);
            Contour[NofContours] = contour;
            ContourIsHole[NofContours] = isHole;
            NofContours++;
        }

        /// <summary>
        /// Performs the operation with this polygon as subject and clip as clip polygon. Each outer
        /// contour of the result is followed by its holes, and every contour is closed (its first
        /// vertex repeated at the end), as LGeo rings are.
        /// </summary>
        public Polygon Clip(GpcOperation operation, Polygon clip)
        {
            PolyTreeD tree = new PolyTreeD();
            Clipper.BooleanOp(ToClipType(operation), ToPaths(this), ToPaths(clip), tree, FillRule.EvenOdd, Precision);
            Polygon result = new Polygon();
            AddTree(result, tree);
            return result;
        }

        private static ClipType ToClipType(GpcOperation operation)
        {
            switch (operation)
            {
                case GpcOperation.Difference: return ClipType.Difference;
                case GpcOperation.Intersection: return ClipType.Intersection;
                case GpcOperation.XOr: return ClipType.Xor;
                default: return ClipType.Union;
            }
        }

        private static PathsD ToPaths(Polygon polygon)
        {
            PathsD paths = new PathsD();
            for (int c = 0; c < polygon.NofContours; c++)
            {
                PathD path = new PathD();
                for (int i = 0; i < polygon.Contour[c].NofVertices; i++)
                    path.Add(new PointD(polygon.Contour[c].Vertex[i].X, polygon.Contour[c].Vertex[i].Y));
                paths.Add(path);
            }
            return paths;
        }

        private static void AddTree(Polygon result, PolyPathD node)
        {
            for (int n = 0; n < node.Count; n++)
            {
                PathD path = node[n].Polygon;
                VertexList contour = new VertexList();
                contour.NofVertices = path.Count + 1;
                contour.Vertex = new Vertex[path.Count + 1];
                for (int i = 0; i < path.Count; i++)
                    contour.Vertex[i] = new Vertex(path[i].x, path[i].y);
                contour.Vertex[path.Count] = contour.Vertex[0];
                result.AddContour(contour, !Clipper.IsPositive(path));
                AddTree(result, node[n]);
            }
        }
    }
}
