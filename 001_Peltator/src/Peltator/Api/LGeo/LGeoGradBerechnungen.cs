/*
 * Geodetic helpers for WGS-84 longitude and latitude in decimal degrees: bearings, distances,
 * offset points, point-to-line distances, perpendicular foot points, great-circle intersections
 * and polygon areas. Several operations come in two forms. One is trigonometric on the sphere, and
 * only the distance adds the ellipsoid's radius of curvature. The other is a Fast form that treats
 * a small area as flat and scales degree differences by the metres-per-degree table read through
 * AbstandMassstabY. The point-to-line and area methods are built on the two distance methods, so
 * changing either distance changes their results. No state is shared beyond constants and the
 * lookup table, which no method writes.
 */
using System;

// **********************************
//	WGS84 - Rotationsellipsoid
// **********************************
//
//    GRS 80 Grosse Halbachse     (A)    =  6378137.0000 Meter
//    GRS 80 Kleine   Halbachse   (B)    =  6356752.3141 Meter
//    GRS 80 1 / Abplattung (1/f)        =   298.25722210
//    WGS 84 Grosse Halbachse     (A)    =  6378137.0000 Meter
//    WGS 84 Kleine   Halbachse   (B)    =  6356752.3142 Meter
//    WGS 84 1/ Abplattung (1/f)         =   298.25722293

namespace Peltator.Api.LGeo
{
    public static class LGeoGradBerechnungen
    {
        private const double Pi = 3.1415926535897932384626433832795028841971693993751;
        private const double pi_halbe = 1.5707963267948966192313216916397514420985846996876;
        /// <summary>
        /// dBogenmass is π/180 (degrees to radians) and dGradmass is its inverse 180/π. The methods
        /// convert degree inputs with the first and turn radian results back into degrees with the
        /// second.
        /// </summary>
        private const double dBogenmass = 0.017453292519943295474371680597869897003832552921447;
        private const double dBogenmass2 = 1.7453292519943295474371680597869897003832552921447e-9;
        private const double dGradmass = 57.295779513082320876798154814104958222198305147257;

        /// <summary>
        /// Semi-axes of the ellipsoid in metres. awgsQ and bwgsQ below hold their squares, and
        /// those squares are what DistanzZwischenZweiPunkten uses for its radius of curvature.
        /// </summary>
        private const double awgs = 6378137.0000;
        private const double bwgs = 6356752.31425;
        private const double awgsQ = 40680631590769.0000;
        private const double bwgsQ = 40408299984722.7337;
        private const double GeqWgs = 0.00669437998863491669223574715340758860073171384332;

        #region Sinus Cosinus
        private static void sincos( double dWinkel, out double sinus, out double cosinus )
        {
            sinus = Math.Sin( dWinkel );
            cosinus = Math.Cos( dWinkel );
        }
        #endregion

        #region Modulo
        /// <summary>
        /// Remainder whose quotient is truncated toward zero, so it keeps the sign of x: fmod(7, 3)
        /// = 1, fmod(-7, 3) = -1, fmod(3.5, 2π) = 3.5. A zero divisor yields NaN, which
        /// WinkelZwischenZweiPunkten checks for.
        /// </summary>
        private static double fmod( double x, double y )
        {
            double result = 0.0;
            int count = 0;
            if( y == 0.0 )
                return Double.NaN;
            // The quotient must fit in an int for the remainder to come out right.
            count = (int)( x / y );
            result = x - count * y;
            return result;
        }
        #endregion

        #region Winkel zwischen zwei Punkten
        // -----------------------------------------------------------------------
        // Winkel zwischen zwei Punkten im WGS 84 Koordinatensystem berechnen
        //
        // Input:
        //
        //   Longitude1, Latitude1 = erste Punktkoordinate im WGS-84 (Dezimalgrad)
        //   Longitude2, Latitude2 = zweite Punktkoordinate im WGS-84 (Dezimalgrad)
        //
        // Output:
        //
        //   Richtungswinkel in Dezimaldegrad (0 - 360)
        // -----------------------------------------------------------------------
        public static double WinkelZwischenZweiPunkten( double Longitude1, double Latitude1, double Longitude2, double Latitude2 )
        {
            // Identical points return 0 directly. Distinct points that lie due north come out as
            // 360 through the mapping below, not 0.
            if( Latitude1 == Latitude2 && Longitude1 == Longitude2 )
                return 0.0;

            double phi1 = Latitude1 * dBogenmass;
            double lam1 = Longitude1 * dBogenmass;
            double phi2 = Latitude2 * dBogenmass;
            double lam2 = Longitude2 * dBogenmass;

            double sinphi1 = 0;
            sincos( phi1, out sinphi1, out double cosphi1 );

            double cosphi2 = 0;
            sincos( phi2, out double sinphi2, out cosphi2 );

            double sindlam2 = 0;
            sincos( lam1 - lam2, out sindlam2, out double cosdlam2 );

            // This is the usual initial-bearing formula, but the longitude difference is taken as
            // lam1 - lam2, so teta1 is the bearing from point 1 to point 2 with its sign flipped.
            // A point to the east gives -π/2 and a point to the west gives +π/2.
            double teta1 = ( Math.Atan2( sindlam2 * cosphi2, cosphi1 * sinphi2 - sinphi1 * cosphi2 * cosdlam2 ) );
            // atan2 already lies in -π..π, so the quotient here is 0 and fmod leaves the value
            // unchanged. A NaN coming from non-numeric input passes through and is replaced by 0
            // below.
            double teta2 = fmod( teta1, 2 * Pi );
            if( Double.IsNaN( teta2 ) )
                teta2 = 0.0;

            teta2 *= dGradmass;
            // The sign flip undoes the reversed difference. A negative angle becomes its
            // magnitude, and a non-negative one is subtracted from 360. Examples: due east on the
            // equator gives -π/2 → -90 → 90, due west gives 90 → 270, and due north gives 0 → 360.
            if( teta2 < 0.0 )
                teta2 = -teta2;
            else
                teta2 = 360.0 - teta2;

            return teta2;
        }
        #endregion

        #region Distanz zwischen zwei Punkten
        // -----------------------------------------------------------------------
        // Abstand zwischen zwei Punkten im WGS 84 Koordinatensystem berechnen
        //
        // Input:
        //   longitude1, latitude1 = erste Punktkoordinate im WGS-84 (Dezimalgrad)
        //   longitude2, latitude2 = zweite Punktkoordinate im WGS-84 (Dezimalgrad)
        //
        // Output:
        //   Distanz in Metern
        // -----------------------------------------------------------------------
        public static double DistanzZwischenZweiPunkten( double longitude1, double latitude1, double longitude2, double latitude2 )
        {
            if( latitude1 == latitude2 && longitude2 == longitude1 )
                return 0.0;
            latitude1 *= dBogenmass;
            longitude1 *= dBogenmass;
            latitude2 *= dBogenmass;
            longitude2 *= dBogenmass;
            double distanz;
            // The radius is the prime-vertical radius of curvature N = a²/√(a²cos²w + b²sin²w) at
            // the mean latitude w. The distance is the spherical central angle times N. Example:
            // two equator points 1° apart give w = 0 and N = a = 6378137 m. The angle is 0.0174533
            // rad, so the distance is about 111319.5 m.
            double w = ( latitude1 + latitude2 ) / 2;
            double cosb = Math.Cos( w );
            double b = Math.Sin( w );
            double Q = awgsQ * Math.Pow( cosb, 2 );
            Q = Q + ( bwgsQ * Math.Pow( b, 2 ) );
            if( Q == 0 ) return 0.0;
            double n = awgsQ / Math.Sqrt( Q );
            double c = Math.Sin( latitude1 );
            // b is reused: from here on it holds cos(latitude1) instead of sin(w).
            b = Math.Cos( latitude1 );
            double d;
            double a = Math.Sin( latitude2 );
            d = Math.Cos( latitude2 );
            // Spherical law of cosines: the cosine of the central angle is sin φ1 sin φ2 + cos φ1
            // cos φ2 cos Δλ.
            distanz = ( c * a ) + ( b * d * Math.Cos( longitude1 - longitude2 ) );
            distanz = Math.Acos( distanz );
            // For very close points, rounding can push the cosine just above 1, and Acos then
            // returns NaN. Such cases, like NaN inputs, report 0 metres.
            if( double.IsNaN( distanz ) ) return 0.0;
            return distanz * n;
        }
        #endregion

        #region Koordinate plus Offset
        /// <summary>
        /// Moves from a point by a metre distance along a direction in degrees on a sphere and
        /// returns the destination as destX = longitude and destY = latitude in degrees. The
        /// direction is negated, and the computed longitude change is later subtracted from the
        /// start. The two sign changes cancel, so 90 moves east. Example: from (0, 0) toward 90,
        /// the latitude stays 0, the computed lon is -d, and the result is lon1 + d.
        /// </summary>
        public static void KoordinatePlusOffset( double longitude, double latitude, double richtungGrad, double entfernungMeter, out double destX, out double destY )
        {
            double lat1 = latitude * dBogenmass;
            double lon1 = longitude * dBogenmass;

            richtungGrad = -richtungGrad * dBogenmass;

            double lat, lon;
            // conv is only a unit factor here; further down it is reused as a scratch
            // variable.
            double conv = 180 * 60 / Math.PI;
            // These two divisions turn the metre distance into a central angle in radians. The
            // value is divided by 1852 and then by 180·60/π, the number of arc minutes per radian.
            entfernungMeter /= 1852.0;
            entfernungMeter /= conv;
            double sind, cosd, sina, cosa, sinu, cosu, w;

            sincos( entfernungMeter, out sind, out cosd );
            sincos( richtungGrad, out sina, out cosa );
            sincos( lat1, out sinu, out cosu );

            conv = sinu * cosd;
            w = cosu * sind * cosa;
            // Destination latitude: asin(sin φ1 cos d + cos φ1 sin d cos α), where α is the
            // negated direction.
            lat = Math.Asin( conv + w );

            conv = sina * sind * cosu;
            w = cosd - ( sinu * Math.Sin( lat ) );
            // The longitude change is atan2(sin α sin d cos φ1, cos d - sin φ1 sin φ2). It uses
            // the latitude just computed, so this step must follow the one above.
            lon = Math.Atan2( conv, w );

            // Adding π, taking fmod by 2π and subtracting π wraps the longitude. Example: from
            // 179° moving 2° east, conv = 179 + 2 + 180 = 361° → 1° → -179°.
            conv = lon1 - lon + Pi;
            w = fmod( conv, 2 * Pi ) - Pi;
            lon = w;

            destX = lon * dGradmass;
            destY = lat * dGradmass;
        }
        #endregion

        #region Abstand zwischen zwei Punkten Tabellenlösung
        /// <summary>
        /// Returns metres per degree of latitude. The table stores metres per tenth of a degree, so
        /// the entry is multiplied by 10. Through Math.Abs, a southern latitude reads the same
        /// entry as its northern mirror, and values outside -90..90 throw a plain Exception.
        /// Example: latitude 0 reads entry 0, and 11131.949 × 10 = 111319.49 m.
        /// </summary>
        private static double AbstandMassstabY( double grad )
        {
            if( grad < -90.0 || grad > 90.0 )
                throw new Exception( "Parameter Y out of range" );
            // Truncation maps each tenth of a degree to one entry, so 45.37 degrees reads entry
            // 453; the table ends at 89.9 degrees, so +-90 reads that last entry, and the range
            // check above stops a latitude below -90 or over 90 from reaching the table.
            int idx = (int)( grad * 10.0 );
            return AbstandMassstabTabelle[Math.Min( Math.Abs( idx ), AbstandMassstabTabelle.Length - 1 )] * 10.0;
        }

        /// <summary>
        /// Flat-earth distance in metres. The latitude difference is scaled by metres per degree at
        /// the mean latitude, and the longitude difference by that value times cos(mean latitude);
        /// Pythagoras then combines them. The mean is |lat1 + lat2| / 2, so it is never negative,
        /// and points at 10 and -10 get a mean of 0. Example: (0, 0) to (1, 0) gives 111319.49 m.
        /// </summary>
        private static double DistanzZwischenZweiPunktenFast( double Longitude1, double Latitude1, double Longitude2, double Latitude2 )
        {
            double dltlon = Longitude1 - Longitude2;
            double dltlat = Latitude1 - Latitude2;
            double mittlereLatitude = Math.Abs( Latitude1 + Latitude2 ) * 0.5;
            double m = AbstandMassstabY( mittlereLatitude );
            double m2 = m * Math.Cos( mittlereLatitude * dBogenmass );
            dltlat *= m;
            dltlon *= m2;
            return Math.Sqrt( dltlon * dltlon + dltlat * dltlat );

        }

        /// <summary>
        /// Converts a metre distance into a degree tolerance at a point. It steps that far toward
        /// 45 with the Fast offset and averages the longitude and latitude changes. Example: at the
        /// equator, 1000 m gives 707.1 / 111319.49 ≈ 0.00635° for each component, so the result is
        /// 0.00635.
        /// </summary>
        public static double GetToleranceGrad( double x, double y, double meter )
        {
            double x1, y1;
            KoordinatePlusOffsetFast( x, y, 45.0, meter, out x1, out y1 );
            return ( x1 - x + y1 - y ) / 2.0;

        }
        #endregion



        #region KoordinatenplusOffsetFast
        /* ------------------------------------------------------------------- */
        /* Koordinate + Entfernung/Winkel                                      */
        /* ------------------------------------------------------------------- */
        public static void KoordinatePlusOffsetFast( double longitude, double latitude, double richtungGrad, double entfernungMeter, out double destX, out double destY )
        {
            // Linear offset. The direction is clockwise from north: 0 raises latitude and 90
            // raises longitude. Metres become degrees by dividing by the metres per degree at the
            // start latitude, with the longitude scale shrunk by cos(latitude). Example: 1000 m
            // toward 0 from (0, 0) gives destY ≈ 0.008983 and leaves destX unchanged. A latitude
            // outside -90..90 throws through AbstandMassstabY.
            double mY = AbstandMassstabY( latitude );
            double mX = mY * Math.Cos( latitude * dBogenmass );
            richtungGrad *= dBogenmass;

            destX = longitude + entfernungMeter * Math.Sin( richtungGrad ) / mX;
            destY = latitude + entfernungMeter * Math.Cos( richtungGrad ) / mY;
        }

        #endregion

        #region Abstand zu zweier Punkte zu einer Gerade
        /* ************************************************************************* *
         * Abstand Punkt zu Gerade                                */
        /**
        * @param  GeradeLongitude1,GeradeLatitude1,GeradeLongitude2,GeradeLatitude2 = Gerade
        * @param  PunktLongitude und PunktLatitude = Koordinaten des Punktes im WGS -84
        * @return Abstand zwischen Gerade und Punkt in Meter
        */
        public static double AbstandPunktGerade( double GeradeLongitude1, double GeradeLatitude1, double GeradeLongitude2, double GeradeLatitude2,
                                                    double PunktLongitude, double PunktLatitude )
        {
            // Returns the distance from the point to the whole line through both line points, not
            // only the segment between them. It uses the triangle formed by their three
            // ellipsoidal distances. A point equal to a line point returns 0 here, because it
            // would make a triangle side zero and the division below undefined.
            if( PunktLatitude == GeradeLatitude1 && PunktLongitude == GeradeLongitude1 || PunktLatitude == GeradeLatitude2 && PunktLongitude == GeradeLongitude2 )
                return 0.0;

            double seitepa = DistanzZwischenZweiPunkten( GeradeLongitude2, GeradeLatitude2, PunktLongitude, PunktLatitude );
            double seitepb = DistanzZwischenZweiPunkten( GeradeLongitude1, GeradeLatitude1, GeradeLongitude2, GeradeLatitude2 );
            double seitepc = DistanzZwischenZweiPunkten( PunktLongitude, PunktLatitude, GeradeLongitude1, GeradeLatitude1 );
            double winkel;

            // Law of cosines: (b² + c² - a²) / 2bc is the cosine of the angle at the first line
            // point, between side b (the line) and side c (to the point). c times the sine of that
            // angle is the triangle's height over the line. Example: a right angle there gives sin
            // = 1, so the distance is c itself. An obtuse angle still gives the height over the
            // extended line.
            double cosLambda = ( seitepa * seitepa - seitepb * seitepb - seitepc * seitepc );
            cosLambda /= ( -2 * seitepb * seitepc );
            winkel = Math.Acos( cosLambda );
            double distanz = seitepc * Math.Sin( winkel );
            // NaN appears when the two line points coincide, since b = 0 makes the cosine infinite
            // or 0/0. It also appears when rounding pushes the cosine of a nearly collinear
            // triangle beyond ±1. Both cases report 0.
            if( double.IsNaN( distanz ) ) return 0.0;

            return distanz;
        }

        public static double AbstandPunktGeradeFast( double GeradeLongitude1, double GeradeLatitude1, double GeradeLongitude2, double GeradeLatitude2,
                                                     double PunktLongitude, double PunktLatitude )
        {
            if( PunktLatitude == GeradeLatitude1 && PunktLongitude == GeradeLongitude1 || PunktLatitude == GeradeLatitude2 && PunktLongitude == GeradeLongitude2 )
            {
                return 0.0;
            }

            // Same triangle and height as AbstandPunktGerade, but each side comes from the flat
            // Fast distance. The result therefore depends on the metres-per-degree table, and NaN
            // cases report 0 the same way.
            double seitepa = DistanzZwischenZweiPunktenFast( GeradeLongitude2, GeradeLatitude2, PunktLongitude, PunktLatitude );
            double seitepb = DistanzZwischenZweiPunktenFast( GeradeLongitude1, GeradeLatitude1, GeradeLongitude2, GeradeLatitude2 );
            double seitepc = DistanzZwischenZweiPunktenFast( PunktLongitude, PunktLatitude, GeradeLongitude1, GeradeLatitude1 );
            double winkel;

            double cosLambda = ( seitepa * seitepa - seitepb * seitepb - seitepc * seitepc );
            cosLambda /= ( -2 * seitepb * seitepc );
            winkel = Math.Acos( cosLambda );
            double distanz = seitepc * Math.Sin( winkel );
            if( double.IsNaN( distanz ) ) return 0.0;

            return distanz;
        }


        /* ************************************************************************* *
         * Lotpunkt                                  */
        /**
        * @param  GeradeLongitude1,GeradeLatitude1,GeradeLongitude2,GeradeLatitude2 = Gerade
        * @param  PunktLongitude und PunktLatitude = Koordinaten des Punktes im WGS -84
        * @return Lotgradpunkt
        */
        public static bool PunktLotGerade( double GeradeX1, double GeradeY1, double GeradeX2, double GeradeY2, double PunktX, double PunktY,
                                           out double LotX, out double LotY )
        {
            // Computes the foot of the perpendicular from the point to the infinite line through
            // the two line points. It works on the raw coordinates as plane values, without any
            // metre scaling. u is the position along the line: 0 at the first point, 1 at the
            // second, and outside 0..1 beyond the segment. Example: line (0,0)-(2,0) and point
            // (1,5) give u = 2 / 4 = 0.5 and the foot (1, 0).
            double[] LinearKoordinate = { GeradeX1, GeradeY1 };
            double[] LinearKoordinate2 = { GeradeX2, GeradeY2 };
            double[] PunktKoordinate = { PunktX, PunktY };

            LotX = 0;
            LotY = 0;

            double AbstandLinearKoordinateZuLinearKoordinate = Math.Pow( ( LinearKoordinate2[0] - LinearKoordinate[0] ), 2 ) + Math.Pow( ( LinearKoordinate2[1] - LinearKoordinate[1] ), 2 );
            // Coinciding line points give no direction. The method then returns false and leaves
            // the foot at (0, 0).
            if( AbstandLinearKoordinateZuLinearKoordinate == 0 )
                return false;

            double u = ( ( LinearKoordinate[0] - PunktKoordinate[0] ) * ( LinearKoordinate[0] - LinearKoordinate2[0] ) + ( LinearKoordinate[1] - PunktKoordinate[1] ) * ( LinearKoordinate[1] - LinearKoordinate2[1] ) ) / AbstandLinearKoordinateZuLinearKoordinate;

            LotX = LinearKoordinate[0] + u * ( LinearKoordinate2[0] - LinearKoordinate[0] );
            LotY = LinearKoordinate[1] + u * ( LinearKoordinate2[1] - LinearKoordinate[1] );

            return true;
        }

        /// <summary>
        /// True when the point lies inside the axis-aligned box spanned by the two line points,
        /// bounds included; whether it lies on the line itself is not tested. When both X (or both
        /// Y) values are equal, the else branch demands exactly that value.
        /// </summary>
        private static bool IsLotAufStrecke( double GeradeX1, double GeradeY1, double GeradeX2, double GeradeY2, double PunktX, double PunktY )
        {
            if( GeradeX1 < GeradeX2 )
            {
                if( PunktX < GeradeX1 || PunktX > GeradeX2 )
                    return false;
            }
            else
            {
                if( PunktX < GeradeX2 || PunktX > GeradeX1 )
                    return false;
            }

            if( GeradeY1 < GeradeY2 )
            {
                if( PunktY < GeradeY1 || PunktY > GeradeY2 )
                    return false;
            }
            else
            {
                if( PunktY < GeradeY2 || PunktY > GeradeY1 )
                    return false;
            }

            return true;
        }
        #endregion

        #region Schnittpunkt zweier Geraden
        /* ************************************************************************* *
         * Schnittpunkt zweier Geraden                                */
        /**
        *@param  Latitude1,Longitude1,Latitude2,Longitude2 = Gerade
        *@param  Latitude3,Longitude3,Latitude4,Longitude4 = zweite Gerade
        *@return LatitudeSchnitt1,LongitudeSchnitt1,LatitudeSchnitt2,LongitudeSchnitt2 Scnitpunkt
        */
        public static bool SchnittpunktGeraden( double Latitude1, double Longitude1, double Latitude2, double Longitude2,
                                                double Latitude3, double Longitude3, double Latitude4, double Longitude4,
                                                out double LatitudeSchnitt1, out double LongitudeSchnitt1, out double LatitudeSchnitt2, out double LongitudeSchnitt2 )
        {


            // Finds the intersection of two great circles, each given by two points; here each
            // pair lists latitude before longitude. Each circle gets a three-component normal
            // vector. Their cross product points at one of the two intersections, and its antipode
            // is the other.
            double phi1 = Latitude1 * dBogenmass;
            double phi2 = Latitude2 * dBogenmass;
            double phi3 = Latitude3 * dBogenmass;
            double phi4 = Latitude4 * dBogenmass;

            double lam1 = Longitude1 * dBogenmass;
            double lam2 = Longitude2 * dBogenmass;
            double lam3 = Longitude3 * dBogenmass;
            double lam4 = Longitude4 * dBogenmass;

            double x11, y11, x12, x21, y21, x22;
            double n1n2x, n1n2y, n1n2z;
            double sinx, cosd, cosx, sind, siny, cosy;

            // Half-sum/half-difference form of the first circle's normal, with components (x11,
            // y11, x12). The names do not match the contents: cosd holds sin(φ1 - φ2) and sinx
            // holds sin(φ1 + φ2). siny/cosy hold the sine and cosine of the half longitude sum,
            // and sind/cosx those of the half difference.
            sinx = Math.Sin( phi1 + phi2 );
            cosd = Math.Sin( phi1 - phi2 );
            sincos( ( lam1 + lam2 ) / 2, out siny, out cosy );
            sincos( ( lam1 - lam2 ) / 2, out sind, out cosx );


            x11 = cosd * siny * cosx - sinx * cosy * sind;
            y11 = cosd * cosy * cosx + sinx * siny * sind;
            x12 = Math.Cos( phi1 ) * Math.Cos( phi2 ) * Math.Sin( lam1 - lam2 );

            // The same variables are reused for the second circle, giving the normal (x21, y21,
            // x22). The first circle's components must be stored before this block overwrites the
            // variables.
            sinx = Math.Sin( phi3 + phi4 );
            cosd = Math.Sin( phi3 - phi4 );
            sincos( ( lam3 + lam4 ) / 2, out siny, out cosy );
            sincos( ( lam3 - lam4 ) / 2, out sind, out cosx );

            x21 = cosd * siny * cosx - sinx * cosy * sind;
            y21 = cosd * cosy * cosx + sinx * siny * sind;
            x22 = Math.Cos( phi3 ) * Math.Cos( phi4 ) * Math.Sin( lam3 - lam4 );

            // Cross product (x11, y11, x12) × (x21, y21, x22), taken in this order.
            n1n2x = y11 * x22 - y21 * x12;
            n1n2y = x12 * x21 - x22 * x11;
            n1n2z = x11 * y21 - y11 * x21;

            // The vector becomes a latitude via atan2 of its z component over its horizontal
            // length, and a longitude via atan2(-y, x).
            double phi5 = Math.Atan2( n1n2z, Math.Sqrt( n1n2x * n1n2x + n1n2y * n1n2y ) );
            double lam5 = Math.Atan2( -n1n2y, n1n2x );

            phi5 *= dGradmass;
            lam5 *= dGradmass;


            LatitudeSchnitt1 = phi5;
            LongitudeSchnitt1 = lam5;

            // The antipode is formed by negating the latitude and turning the longitude by 180,
            // which stays within -180..180 like the first one.
            LatitudeSchnitt2 = phi5 * -1;
            LongitudeSchnitt2 = lam5 > 0 ? lam5 - 180 : lam5 + 180;

            return true;

        }
        #endregion


        /// <summary>
        /// Metres per tenth of a degree of latitude at each tenth of a degree from 0 to 89.9, used by
        /// AbstandMassstabY.
        /// </summary>
        private static double[] AbstandMassstabTabelle =
{
11131.949,11131.949,11131.95,11131.95,11131.951,11131.953,11131.954,11131.955,
11131.957,11131.959,11131.962,11131.964,11131.967,11131.97,11131.973,11131.976,
11131.98,11131.984,11131.988,11131.992,11131.997,11132.002,11132.007,11132.012,
11132.017,11132.023,11132.029,11132.035,11132.041,11132.048,11132.055,11132.062,
11132.069,11132.076,11132.084,11132.092,11132.1,11132.108,11132.117,11132.126,
11132.135,11132.144,11132.154,11132.163,11132.173,11132.184,11132.194,11132.205,
11132.215,11132.227,11132.238,11132.249,11132.261,11132.273,11132.285,11132.298,
11132.31,11132.323,11132.336,11132.349,11132.363,11132.377,11132.391,11132.405,
11132.419,11132.434,11132.449,11132.464,11132.479,11132.495,11132.51,11132.526,
11132.543,11132.559,11132.576,11132.592,11132.609,11132.627,11132.644,11132.662,
11132.68,11132.698,11132.716,11132.735,11132.754,11132.773,11132.792,11132.811,
11132.831,11132.851,11132.871,11132.891,11132.912,11132.933,11132.954,11132.975,
11132.996,11133.018,11133.04,11133.062,11133.084,11133.106,11133.129,11133.152,
11133.175,11133.198,11133.222,11133.246,11133.27,11133.294,11133.318,11133.343,
11133.368,11133.393,11133.418,11133.443,11133.469,11133.495,11133.521,11133.547,
11133.573,11133.6,11133.627,11133.654,11133.681,11133.709,11133.736,11133.764,
11133.793,11133.821,11133.849,11133.878,11133.907,11133.936,11133.965,11133.995,
11134.025,11134.055,11134.085,11134.115,11134.146,11134.176,11134.207,11134.239,
11134.27,11134.301,11134.333,11134.365,11134.397,11134.43,11134.462,11134.495,
11134.528,11134.561,11134.594,11134.628,11134.662,11134.695,11134.73,11134.764,
11134.798,11134.833,11134.868,11134.903,11134.938,11134.974,11135.009,11135.045,
11135.081,11135.117,11135.154,11135.19,11135.227,11135.264,11135.301,11135.339,
11135.376,11135.414,11135.452,11135.49,11135.528,11135.566,11135.605,11135.644,
11135.683,11135.722,11135.761,11135.801,11135.841,11135.881,11135.921,11135.961,
11136.001,11136.042,11136.083,11136.124,11136.165,11136.206,11136.248,11136.289,
11136.331,11136.373,11136.415,11136.458,11136.5,11136.543,11136.586,11136.629,
11136.672,11136.716,11136.759,11136.803,11136.847,11136.891,11136.935,11136.98,
11137.024,11137.069,11137.114,11137.159,11137.204,11137.25,11137.295,11137.341,
11137.387,11137.433,11137.479,11137.525,11137.572,11137.619,11137.666,11137.713,
11137.76,11137.807,11137.855,11137.902,11137.95,11137.998,11138.046,11138.094,
11138.143,11138.191,11138.24,11138.289,11138.338,11138.387,11138.436,11138.486,
11138.535,11138.585,11138.635,11138.685,11138.735,11138.786,11138.836,11138.887,
11138.938,11138.988,11139.04,11139.091,11139.142,11139.194,11139.245,11139.297,
11139.349,11139.401,11139.453,11139.505,11139.558,11139.61,11139.663,11139.716,
11139.769,11139.822,11139.875,11139.929,11139.982,11140.036,11140.09,11140.144,
11140.198,11140.252,11140.306,11140.36,11140.415,11140.47,11140.524,11140.579,
11140.634,11140.69,11140.745,11140.8,11140.856,11140.911,11140.967,11141.023,
11141.079,11141.135,11141.191,11141.248,11141.304,11141.361,11141.417,11141.474,
11141.531,11141.588,11141.645,11141.703,11141.76,11141.817,11141.875,11141.933,
11141.99,11142.048,11142.106,11142.164,11142.223,11142.281,11142.339,11142.398,
11142.457,11142.515,11142.574,11142.633,11142.692,11142.751,11142.81,11142.87,
11142.929,11142.989,11143.048,11143.108,11143.168,11143.227,11143.287,11143.347,
11143.408,11143.468,11143.528,11143.588,11143.649,11143.71,11143.77,11143.831,
11143.892,11143.953,11144.014,11144.075,11144.136,11144.197,11144.258,11144.32,
11144.381,11144.443,11144.504,11144.566,11144.628,11144.69,11144.752,11144.814,
11144.876,11144.938,11145,11145.062,11145.125,11145.187,11145.25,11145.312,
11145.375,11145.437,11145.5,11145.563,11145.626,11145.689,11145.752,11145.815,
11145.878,11145.941,11146.004,11146.068,11146.131,11146.194,11146.258,11146.321,
11146.385,11146.448,11146.512,11146.576,11146.64,11146.703,11146.767,11146.831,
11146.895,11146.959,11147.023,11147.087,11147.152,11147.216,11147.28,11147.344,
11147.408,11147.473,11147.537,11147.602,11147.666,11147.731,11147.795,11147.86,
11147.924,11147.989,11148.054,11148.118,11148.183,11148.248,11148.313,11148.378,
11148.442,11148.507,11148.572,11148.637,11148.702,11148.767,11148.832,11148.897,
11148.962,11149.027,11149.092,11149.158,11149.223,11149.288,11149.353,11149.418,
11149.483,11149.549,11149.614,11149.679,11149.744,11149.81,11149.875,11149.94,
11150.006,11150.071,11150.136,11150.202,11150.267,11150.332,11150.398,11150.463,
11150.528,11150.594,11150.659,11150.724,11150.79,11150.855,11150.92,11150.986,
11151.051,11151.117,11151.182,11151.247,11151.313,11151.378,11151.443,11151.508,
11151.574,11151.639,11151.704,11151.77,11151.835,11151.9,11151.965,11152.031,
11152.096,11152.161,11152.226,11152.291,11152.356,11152.421,11152.487,11152.552,
11152.617,11152.682,11152.747,11152.812,11152.877,11152.941,11153.006,11153.071,
11153.136,11153.201,11153.266,11153.33,11153.395,11153.46,11153.524,11153.589,
11153.654,11153.718,11153.783,11153.847,11153.911,11153.976,11154.04,11154.104,
11154.169,11154.233,11154.297,11154.361,11154.425,11154.489,11154.553,11154.617,
11154.681,11154.745,11154.809,11154.873,11154.936,11155,11155.064,11155.127,
11155.191,11155.254,11155.318,11155.381,11155.444,11155.507,11155.57,11155.634,
11155.697,11155.76,11155.823,11155.885,11155.948,11156.011,11156.074,11156.136,
11156.199,11156.261,11156.324,11156.386,11156.448,11156.51,11156.572,11156.634,
11156.696,11156.758,11156.82,11156.882,11156.944,11157.005,11157.067,11157.128,
11157.19,11157.251,11157.312,11157.373,11157.434,11157.495,11157.556,11157.617,
11157.678,11157.738,11157.799,11157.859,11157.92,11157.98,11158.04,11158.1,
11158.16,11158.22,11158.28,11158.34,11158.399,11158.459,11158.518,11158.578,
11158.637,11158.696,11158.755,11158.814,11158.873,11158.932,11158.99,11159.049,
11159.108,11159.166,11159.224,11159.282,11159.34,11159.398,11159.456,11159.514,
11159.572,11159.629,11159.687,11159.744,11159.801,11159.858,11159.915,11159.972,
11160.029,11160.085,11160.142,11160.198,11160.255,11160.311,11160.367,11160.423,
11160.478,11160.534,11160.59,11160.645,11160.701,11160.756,11160.811,11160.866,
11160.921,11160.975,11161.03,11161.084,11161.139,11161.193,11161.247,11161.301,
11161.355,11161.409,11161.462,11161.516,11161.569,11161.622,11161.675,11161.728,
11161.781,11161.833,11161.886,11161.938,11161.99,11162.042,11162.094,11162.146,
11162.198,11162.249,11162.301,11162.352,11162.403,11162.454,11162.505,11162.556,
11162.606,11162.656,11162.707,11162.757,11162.807,11162.857,11162.906,11162.956,
11163.005,11163.054,11163.103,11163.152,11163.201,11163.249,11163.298,11163.346,
11163.394,11163.442,11163.49,11163.538,11163.585,11163.633,11163.68,11163.727,
11163.774,11163.82,11163.867,11163.913,11163.959,11164.006,11164.051,11164.097,
11164.143,11164.188,11164.233,11164.278,11164.323,11164.368,11164.413,11164.457,
11164.501,11164.545,11164.589,11164.633,11164.677,11164.72,11164.763,11164.806,
11164.849,11164.892,11164.934,11164.977,11165.019,11165.061,11165.103,11165.144,
11165.186,11165.227,11165.268,11165.309,11165.35,11165.39,11165.431,11165.471,
11165.511,11165.551,11165.591,11165.63,11165.669,11165.709,11165.748,11165.786,
11165.825,11165.863,11165.901,11165.939,11165.977,11166.015,11166.052,11166.09,
11166.127,11166.164,11166.2,11166.237,11166.273,11166.309,11166.345,11166.381,
11166.417,11166.452,11166.487,11166.522,11166.557,11166.591,11166.626,11166.66,
11166.694,11166.728,11166.761,11166.795,11166.828,11166.861,11166.894,11166.927,
11166.959,11166.991,11167.023,11167.055,11167.087,11167.118,11167.149,11167.18,
11167.211,11167.242,11167.272,11167.302,11167.332,11167.362,11167.392,11167.421,
11167.45,11167.479,11167.508,11167.537,11167.565,11167.593,11167.621,11167.649,
11167.677,11167.704,11167.731,11167.758,11167.785,11167.811,11167.837,11167.864,
11167.889,11167.915,11167.94,11167.966,11167.991,11168.016,11168.04,11168.065,
11168.089,11168.113,11168.136,11168.16,11168.183,11168.206,11168.229,11168.252,
11168.274,11168.297,11168.319,11168.34,11168.362,11168.383,11168.405,11168.426,
11168.446,11168.467,11168.487,11168.507,11168.527,11168.547,11168.566,11168.585,
11168.604,11168.623,11168.642,11168.66,11168.678,11168.696,11168.714,11168.731,
11168.748,11168.765,11168.782,11168.799,11168.815,11168.831,11168.847,11168.863,
11168.878,11168.893,11168.908,11168.923,11168.938,11168.952,11168.966,11168.98,
11168.994,11169.007,11169.02,11169.033,11169.046,11169.058,11169.071,11169.083,
11169.095,11169.106,11169.118,11169.129,11169.14,11169.151,11169.161,11169.171,
11169.181,11169.191,11169.201,11169.21,11169.219,11169.228,11169.237,11169.245,
11169.254,11169.262,11169.269,11169.277,11169.284,11169.291,11169.298,11169.305,
11169.311,11169.317,11169.323,11169.329,11169.335,11169.34,11169.345,11169.35,
11169.354,11169.359,11169.363,11169.367,11169.37,11169.374,11169.377,11169.38,
11169.383,11169.385,11169.388,11169.39,11169.392,11169.393,11169.394,11169.396,
11169.397,11169.397,11169.398,11169.398
};


        #region Flächenberechnung
        /// <summary>
        /// Total area in square metres. Each ring is measured against the minimum corner of its own
        /// bounding box; rings with IsHole are subtracted and all others are added. The total is
        /// not clamped, so it is negative when the holes outweigh the outer rings.
        /// </summary>
        static public double BerechneFlaeche( LGeoMultiPolygon polygon )
        {
            double dFlaeche = 0.0;
            foreach( LGeoPolygon iPolygon in polygon )
            {
                double dTeilFlaeche = BerechneFlaeche(  iPolygon.Coordinates,
                                            iPolygon.Coordinates.Count,
                                            iPolygon.Coordinates.Boundbox.MinX,
                                            iPolygon.Coordinates.Boundbox.MinY );
                if( iPolygon.IsHole == true )
                    dFlaeche -= dTeilFlaeche;
                else
                    dFlaeche += dTeilFlaeche;
            }
            return dFlaeche;
        }

        /* ************************************************************************* *
         * CalcFlaeche                                                               */
        /**
        *  Flächenberechnung durch Winkelsummierung
        *  @param poly= polygon coordinaten
        *  @param count = count coordinaten
        *  @param bezugY= referenci punkt y minimum vom polygon Boundbox bezugY
        *  @param bezugX= referenci punkt x minimum vom polygon Boundbox bezugX
        */
        static public double BerechneFlaeche( LGeoCoordinateVector poly, int count, double bezugX, double bezugY )
        {
            // Fewer than three vertices enclose nothing and give 0. count must not exceed the
            // number of vertices in poly, because vertices are read by index up to count - 1.
            if( count < 3 )
                return 0.0;

            // Computes the area from a fan of triangles around the reference point. Each vertex
            // gets its Fast distance r from the reference and its angle θ = asin(east-west
            // distance / r) from the reference meridian. Each edge adds 0.5·r1·r2·sin(θ2 - θ1).
            // With the minimum bounding-box corner as the reference, every vertex lies north-east
            // of it, so asin's 0..π/2 range covers them. The final absolute value makes either
            // vertex order give the same area.
            double flaeche = 0.0;
            double last_west = 0.0, last_ost;
            double first_west, first_nord;
            double last_nord, last_sued;
            double last_teta;
            double curr_teta;
            double abstand_last;
            double abstand_curr;
            double hoehe;
            int i = 0;

            first_west = last_west = poly[i].X;
            first_nord = last_nord = poly[i].Y;

            // A vertex on the reference point has no direction. Its θ is set to 0, and its
            // triangles add nothing because r = 0.
            abstand_last = DistanzZwischenZweiPunktenFast( last_west, last_nord, bezugX, bezugY );
            if( abstand_last != 0.0 )
            {
                // hoehe is measured along the reference latitude, while r uses the mean of the
                // vertex and reference latitudes, so hoehe can slightly exceed r. Setting π/2 in
                // that case keeps asin within its domain.
                hoehe = DistanzZwischenZweiPunktenFast( last_west, bezugY, bezugX, bezugY );
                if( hoehe >= abstand_last )
                    last_teta = Pi / 2;
                else
                    last_teta = Math.Asin( hoehe / abstand_last );
            }
            else
                last_teta = 0.0;
            i++;

            // The pre-decrement runs the body count - 1 times, once for each of vertices 1 to
            // count - 1. Each pass adds the edge from the previous vertex and then shifts the
            // current values into the last_ variables.
            while( --count != 0 )
            {
                last_sued = poly[i].Y;
                last_ost = poly[i].X;

                abstand_curr = DistanzZwischenZweiPunktenFast( last_ost, last_sued, bezugX, bezugY );
                if( abstand_curr != 0.0 )
                {
                    hoehe = DistanzZwischenZweiPunktenFast( last_ost, bezugY, bezugX, bezugY );
                    if( hoehe >= abstand_curr )
                        curr_teta = Pi / 2;
                    else
                        curr_teta = Math.Asin( hoehe / abstand_curr );
                    // Example: the square (0,0), (0.01,0), (0.01,0.01), (0,0.01) with reference
                    // (0,0). Vertex 1 has r ≈ 1113.19 m and θ = π/2, but its edge adds nothing
                    // since r0 = 0. Vertex 2 has r ≈ 1574.29 and θ = π/4, adding
                    // 0.5·1113.19·1574.29·sin(-π/4) ≈ -619601. Vertex 3 has θ = 0 and adds the
                    // same again.
                    flaeche += 0.5 * ( abstand_last * abstand_curr * Math.Sin( curr_teta - last_teta ) );
                }
                else
                    curr_teta = 0.0;

                last_west = last_ost;
                last_nord = last_sued;
                last_teta = curr_teta;
                abstand_last = abstand_curr;
                i++;
            }

            // Closes the ring back to the first vertex with the same step. If the list already
            // repeats the first vertex at its end, this triangle has the same r and θ as the
            // previous vertex and adds 0.
            last_sued = first_nord;
            last_ost = first_west;

            abstand_curr = DistanzZwischenZweiPunktenFast( last_ost, last_sued, bezugX, bezugY );
            if( abstand_curr != 0.0 )
            {
                hoehe = DistanzZwischenZweiPunktenFast( last_ost, bezugY, bezugX, bezugY );
                if( hoehe >= abstand_curr )
                    curr_teta = Pi / 2;
                else
                    curr_teta = Math.Asin( hoehe / abstand_curr );
                flaeche += 0.5 * ( abstand_last * abstand_curr * Math.Sin( curr_teta - last_teta ) );
            }
            else
                curr_teta = 0.0;

            // In the square example, the closing edge ends at the reference (r = 0) and adds
            // nothing. The sum of -1239203 becomes 1239203 m², which is 1113.19 m squared.
            if( flaeche < 0.0 )
                flaeche = -flaeche;
            return flaeche;
        }

        #endregion


    }
}
