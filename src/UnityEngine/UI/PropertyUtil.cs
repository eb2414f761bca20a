/*
 * Assigns a new value only when it differs from the current one, and returns whether the field
 * changed.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    internal static class PropertyUtil
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Compares the four channels exactly, with no tolerance.
            if (currentValue.r == newValue.r &&
                currentValue.g == newValue.g &&
                currentValue.b == newValue.b &&
                currentValue.a == newValue.a)
                return false;
            currentValue = newValue;
            return true;
        }
        
        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;
            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as equal; a null current value with a non-null new value counts as a
            // change.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;
            currentValue = newValue;
            return true;
        }
    }
}
