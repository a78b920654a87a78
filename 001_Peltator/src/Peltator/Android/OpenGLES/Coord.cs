/*
 * Numbers the three axes from zero: X is 0, Y 1, Z 2.
 */
namespace Peltator.Android.OpenGLES
{
    public enum Coord
    {
        X       = 0,            //!> X-Axis
        Y       = 1,            //!> Y-Axis
        Z       = 2,            //!> Z-Axis
    }
}
