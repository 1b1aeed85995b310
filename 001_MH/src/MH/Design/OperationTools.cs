/*
 * Comparison of two floats by a CompareMethod, with a tolerance for equality.
 */
namespace MH.Design
{
    public static class OperationTools
    {
        /// <summary>
        /// EqualTo holds when the two differ by at most floatingPoint; GreaterThan and LessThan
        /// compare strictly.
        /// </summary>
        public static bool Compare(this float a, float b, CompareMethod method, float floatingPoint)
        {
            switch (method)
            {
                case CompareMethod.EqualTo:
                    return System.Math.Abs(a - b) <= floatingPoint;
                case CompareMethod.GreaterThan:
                    return a > b;
                case CompareMethod.LessThan:
                    return a < b;
            }
            return false;
        }
    }
}
