/*
 * Small 4×4 float matrix and 3-vector helpers for building OpenGL ES transforms. Matrices are
 * indexed [row, column] and meant for row vectors multiplied on the left, so Mult(a, b) applies a
 * before b. LookAt builds a camera matrix from eye, target and up vectors using Kreuz and
 * Normieren. TwoDimensionToOneDimension flattens a matrix row by row into a flat array.
 */
namespace Peltator.Android.OpenGLES
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class Helper
    {
        /// <summary>
        /// Reads only the first 4×4 entries, row by row, so entry [i, j] lands at index 4·i + j.
        /// </summary>
        public static float[] TwoDimensionToOneDimension(float[,] mat)
        {
            float[] erg = new float[mat.Length];
            int index = 0;
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    erg[index] = mat[i, j];
                    index++;
                }
            }
            return erg;
        }

        /// <summary>
        /// Example: from (0,0,5), at the origin and up (0,1,0) give back (0,0,1), right (1,0,0) and
        /// up (0,1,0); the rotation is identity and the result is a translation by (0,0,-5).
        /// </summary>
        public static float[,] LookAt(float[] from, float[] at, float[] up)
        {
            if (at.Length != 3 || up.Length != 3 || from.Length != 3)
            {
                throw new ArgumentException("Die Übergebene Vektoren müssen 3 Elemente enthalten");
            }

            float[] diffVec = new float[3];
            for (int i = 0; i < 3; i++)
            {
                diffVec[i] = from[i] - at[i];
            }

            float[] normVec3 = new float[3];
            for (int i = 0; i < 3; i++)
            {
                normVec3[i] = diffVec[i];
            }
            Normieren(ref normVec3);

            // up × back gives the right axis, and back × right the corrected up, so up need not be
            // perpendicular to the view direction. An up parallel to the view direction yields a
            // zero vector and NaN components after Normieren.
            float[] normVec1 = Kreuz(up, normVec3);
            Normieren(ref normVec1);

            float[] normVec2 = Kreuz(normVec3, normVec1);
            Normieren(ref normVec2);

            // The axes are the columns: a row vector times this matrix gives its right, up and back
            // components, as the flattened array OpenGL reads column by column.
            float[,] rotationMatrix = new float[,]{ 
                {normVec1[0], normVec2[0], normVec3[0], 0}, 
                {normVec1[1], normVec2[1], normVec3[1], 0}, 
                {normVec1[2], normVec2[2], normVec3[2], 0}, 
                {0, 0, 0, 1.0f}
            };

            float[] differenceVec = new float[] { 0, 0, 0, 1.0f };
            from.CopyTo(differenceVec, 0);

            float[,] translationMatrix = new float[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // The fourth row takes the negated eye position; its w stays 1 and the
                    // other rows are identity.
                    if (i == 3 && j < 3) // 4te Zeile
                    {
                        translationMatrix[i, j] = -differenceVec[j];
                    }
                    else if (i == j)
                    {
                        translationMatrix[i, j] = 1;
                    }
                    else
                    {
                        translationMatrix[i, j] = 0;
                    }
                }
            }
            // Translation comes first in the product, so a point is moved relative to the eye
            // before being rotated into camera axes.
            return Mult(translationMatrix, rotationMatrix);
        }

        public static float[,] Mult(float[,] left, float[,] right)
        {
            if (left.Length != 16 || right.Length != 16)
            {
                throw new ArgumentException("Die Matrizen müssen vom Typ 4x4 sein");
            }
            float[,] result = new float[4, 4];
            for (int j = 0; j < 4; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    float accum = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        // Standard product result[i, j] = Σ left[i, k]·right[k, j]; the Length
                        // check counts elements, 16 for any 4×4 array.
                        accum += left[(i), k] * right[(k), j];
                    }
                    result[(i), j] = accum;
                }
            }
            return result;
        }

        public static float[] Kreuz(float[] vec1, float[] vec2)
        {
            if (vec1.Length != 3 || vec2.Length != 3)
            {
                throw new ArgumentException("Beide Vektoren müssen drei Dimensionen besitzen");
            }

            // Right-handed cross product: (1,0,0) × (0,1,0) = (0,0,1).
            return new float[] { vec1[1] * vec2[2] - vec1[2] * vec2[1], 
                vec1[2] * vec2[0] - vec1[0] * vec2[2], 
                vec1[0] * vec2[1] - vec1[1] * vec2[0] };
        }

        /// <summary>
        /// Scales the array in place to unit length; a zero vector divides zero by zero and leaves
        /// NaN in every component.
        /// </summary>
        public static void Normieren(ref float[] vec)
        {
            float sum = 0;
            for (int i = 0; i < vec.Length; i++)
            {
                sum += vec[i] * vec[i];
            }
            sum = (float)Math.Sqrt(sum);
            for (int i = 0; i < vec.Length; i++)
            {
                vec[i] = vec[i] / sum;
            }
        }

        public static float[,] Rotate(Coord c, float winkel)
        {
            // winkel is in radians, as Math.Sin and Math.Cos take it.
            float sin = (float)Math.Sin(winkel);
            float cos = (float)Math.Cos(winkel);
            // With row vectors, a Z rotation by π/2 maps (1,0,0) to (0,1,0), Y maps (1,0,0) to
            // (0,0,-1) and X maps (0,1,0) to (0,0,1). Any Coord other than Z or Y builds the X
            // rotation.
            if (c == Coord.Z)
            {
                return new float[,]{{cos,sin,0,0},
                                    {-sin,cos,0,0},
                                    {0,0,1,0},
                                    {0,0,0,1}};
            }
            else if (c == Coord.Y)
            {
                return new float[,]{{cos,0,-sin,0},
                                    {0,1,0,0},
                                    {sin,0,cos,0},
                                    {0,0,0,1}};
            }
            else
            {
                return new float[,]{{1,0,0,0},
                                    {0,cos,sin,0},
                                    {0,-sin,cos,0},
                                    {0,0,0,1}};
            }
        }
    }
}
