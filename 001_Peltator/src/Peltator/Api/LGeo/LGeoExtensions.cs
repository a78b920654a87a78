namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Konstanten der LGeo-Polygonalgorithmen (LGeoBerechnungen)
    /// </summary>
    public static class LGeoExtensions
    {
        /// <summary>
        /// Umlaufsinn einer Polygonkontur: im Uhrzeigersinn (0) oder gegen den Uhrzeigersinn (1)
        /// </summary>
        public enum PolygonOrientation
        {
            orientationClockwise = 0,
            orientationCounterclock = 1
        }

        /// <summary>
        /// Richtung des Polygon-Offsets (null bedeutet innen)
        /// </summary>
        public enum LGeoPolygonOffsetDirection
        {
            offsetInset = 0,
            offsetOutset
        }

        /// <summary>
        /// Seite eines Linienpuffers
        /// </summary>
        public enum LGeoBufferDirection
        {
            bufferLeft,
            bufferRight
        }
    }
}
