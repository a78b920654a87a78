using System;

namespace Peltator.Android.General
{
    /// <summary>
    /// Helper class used for actions on arrays
    /// </summary>
    public sealed class ArrayHelpers
    {
        /// <summary>
        /// Adds two arrays, even if the two arrays are not of the same type
        /// </summary>
        /// <param name="aFirst">The first array to add</param>
        /// <param name="aSecond">The second array to add</param>
        /// <returns>An array, lenght aFirst + lenght aSecond</returns>
        public static Array Add(Array aFirst, Array aSecond)
        {
            // check for null arrays
            if (aFirst == null)
            {
                // A null first array yields a shallow copy of the second, never the second
                // instance itself.
                return aSecond.Clone() as Array;
            }

            if (aSecond == null)
            {
                return aFirst.Clone() as Array;
            }

            // get element types of the two arrays
            Type vFirst = aFirst.GetType().GetElementType();

            Type vSecond = aSecond.GetType().GetElementType();

            // how long is it ?
            int nLength = aFirst.Length + aSecond.Length;

            // create the new and return array
            Array aResult = Array.CreateInstance(vFirst, nLength);

            // copy contents
            aFirst.CopyTo(aResult, 0);

            // The result takes aFirst's element type, so this throws if aSecond's elements can't
            // be stored in it, such as strings into an int array. Lengths 3 and 2 give a result of
            // 5, with aSecond starting at index 3.
            aSecond.CopyTo(aResult, aFirst.Length);

            // and out
            return aResult;
        }

        /// <summary>
        /// Private constructor because it is a sealed class
        /// </summary>
        private ArrayHelpers()
        {
        }
    }
}
