using System.Collections.Generic;

namespace Garveto
{
    /// <summary>
    /// Compares int arrays by their contents, for use in hashed collections of map coordinates.
    /// </summary>
    class Comparator: IEqualityComparer<int[]>
    {
        public bool Equals(int[]x, int[] y)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            // If one is null, but not both, return false.
            if ((x == null) || (y == null))
            {
                return false;
            }
            // Return true if the fields match:
            bool flag = true;
            if (x.Length != y.Length)
            {
                return false;
            }
            for (int i = 0; i < x.Length; i++)
            {
                if (x[i] != y[i])
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }        

        public int GetHashCode(int[] coordinates)
        {
            //Check whether the object is null
            if (coordinates == null) 
            {
                return 0;
            }
            // Only the first two elements are hashed, so arrays must have at least two elements;
            // hashes still agree whenever Equals returns true.
            return coordinates[0].GetHashCode() ^ coordinates[1].GetHashCode();
        }
    }
}
