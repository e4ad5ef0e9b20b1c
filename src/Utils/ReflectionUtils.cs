/*
 * Reflection helpers that read a field or property of an object by name from its runtime type,
 * public or not, and return the name of the calling method.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace Daldevel.Utils
{
    public static class ReflectionUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCurrentMethodName()
        {
            // Frame 0 is this method and frame 1 its caller; NoInlining keeps this method in its
            // own frame so that index stays right.
            return new StackTrace().GetFrame(1).GetMethod().Name;
        }

        public static object ReadFieldValue(Object aValue, string aFieldName)
        {
            if (aValue == null)
            {
                throw new ArgumentNullException("aValue");
            }

            // An empty name is rejected with the same exception as a null one.
            if (String.IsNullOrEmpty(aFieldName))
            {
                throw new ArgumentNullException("aFieldName");

            }

            Type lType = aValue.GetType();
            // Only instance members are searched, so static fields and private fields declared on
            // base types are not found and raise the ArgumentException below.
            FieldInfo lFieldInfo = lType.GetField(aFieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            if (lFieldInfo == null)
            {
                throw new ArgumentException(String.Format("Field '{0}' does not exist in type '{1}'", aFieldName, lType.Name));
            }

            return lFieldInfo.GetValue(aValue);
        }

        public static object GetPropertyValue(Object aValue, string aPropertyName)
        {
            if (aValue == null)
            {
                throw new ArgumentNullException("aValue");
            }

            if (String.IsNullOrEmpty(aPropertyName))
            {
                throw new ArgumentNullException("aPropertyName");

            }

            Type lType = aValue.GetType();
            PropertyInfo lPropertyInfo = lType.GetProperty(aPropertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            if (lPropertyInfo == null)
            {
                throw new ArgumentException(String.Format("Property '{0}' does not exist in the type '{1}'", aPropertyName, aValue.GetType().Name));
            }

            return lPropertyInfo.GetValue(aValue, null);
        }
    }
}
