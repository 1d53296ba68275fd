/*
 * Returns every declared value of enum type T as a typed sequence; a non-enum T throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAJ_Library
{
    public static class EnumUtil
    {
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
