using Peltator.Api.LGeo;

namespace Peltator.Android.LGeo
{
    /// <summary>
    /// Clips a two-point line to an axis-aligned box using 4-bit region codes; returns null when no
    /// part of the line lies inside.
    /// </summary>
    public class CohenSutherland
    {
        /// <summary>
        /// Bits combine, so a point above and to the left has code Top | Left = 9.
        /// </summary>
        const byte Inside = 0; // 0000
        const byte Left = 1; // 0001
        const byte Right = 2; // 0010
        const byte Bottom = 4; // 0100
        const byte Top = 8;    // 1000

        private static byte ComputeOutCode(LGeoBoundbox extents, double x, double y)
        {
            byte code = Inside;  // initialised as being inside of clip window

            // The comparisons are strict, so a point exactly on an edge counts as inside on that
            // axis.
            if (x < extents.MinX)           // to the left of clip window
                code |= Left;
            else if (x > extents.MaxX)      // to the right of clip window
                code |= Right;
            // The vertical test is independent of the horizontal one, so corner regions carry two
            // bits.
            if (y < extents.MinY)           // below the clip window
                code |= Bottom;
            else if (y > extents.MaxY)      // above the clip window
                code |= Top;

            return code;
        }

        public static LGeoLine CohenSutherlandLineClip(LGeoBoundbox extents, LGeoLine line)
        {
            // Only the first two coordinates are read; the line must hold at least two.
            double x0 = line.Coordinates[0].X, y0 = line.Coordinates[0].Y,
                   x1 = line.Coordinates[1].X, y1 = line.Coordinates[1].Y;

            // compute outcodes for P0, P1, and whatever point lies outside the clip rectangle
            byte outcode0 = ComputeOutCode(extents, x0, y0);    byte outcode1 = ComputeOutCode(extents, x1, y1);

            bool accept = false;

            // Each pass moves one outside endpoint onto the edge line named by its first set bit,
            // then recomputes that endpoint's code.
            while (true)
            {
                if ((outcode0 | outcode1) == 0)
                {
                    // both endpoints lie within rectangle
                    accept = true;
                    break;
                }
                else if ((outcode0 & outcode1) != 0)
                {
                    // both endpoints lie outside rectangle on same side
                    break;
                }
                else
                {
                    // unfortunately case is possible where both endpoints lie outside rectangle on different sides
                    // (which is why we don't have if-else-if. At most one endpoint lies outside clip rectangle, and
                    // this endpoint is chosen as outcodeOut

                    double x, y;
                    // Picks whichever endpoint is outside; when both are, P0 is moved first.
                    byte outcodeOut = outcode0 != 0 ? outcode0 : outcode1;
                    if ((outcodeOut & Top) != 0)
                    {           
                        // y1 != y0 here, because Top is not shared, so the other point lies at or
                        // below MaxY. For (0,0)-(10,20) against MaxY 10: x = 0 + 10 * 10 / 20 = 5.
                        x = x0 + (x1 - x0) * (extents.MaxY - y0) / (y1 - y0);
                        y = extents.MaxY;
                    }
                    else if ((outcodeOut & Bottom) != 0)
                    {   
                        x = x0 + (x1 - x0) * (extents.MinY - y0) / (y1 - y0);
                        y = extents.MinY;
                    }
                    else if ((outcodeOut & Right) != 0)
                    { 
                        y = y0 + (y1 - y0) * (extents.MaxX - x0) / (x1 - x0);
                        x = extents.MaxX;
                    }
                    else if((outcodeOut & Left) != 0)
                    {                        
                        y = y0 + (y1 - y0) * (extents.MinX - x0) / (x1 - x0);
                        x = extents.MinX;
                    }
                    else
                    {
                        // Unreachable, since outcodeOut is nonzero and holds only the four bits;
                        // it keeps x and y definitely assigned.
                        x = double.NaN;
                        y = double.NaN;             
                    }

                    // Now we move outside point to intersection point to clip
                    // and get ready for next pass.
                    if (outcodeOut == outcode0)
                    {
                        x0 = x; y0 = y;
                        outcode0 = ComputeOutCode(extents, x0, y0);
                    }
                    else
                    {
                        x1 = x; y1 = y;
                        outcode1 = ComputeOutCode(extents, x1, y1);
                    }
                }
            }

            LGeoLine retval = null;
            // Rejected lines, including those clipped away completely, give null rather than an
            // empty line.
            if (accept)
            {
                retval = new LGeoLine();
                retval.Coordinates.Add(x0, y0);
                retval.Coordinates.Add(x1, y1);
            }
            return retval;
        }
    }
}
