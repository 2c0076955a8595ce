/*
 * Reflection helpers that find the element type of a sequence type. GetElementType asks
 * FindIEnumerable for the IEnumerable<T> that a type implements and returns its T, or the type
 * itself if none is found.
 */
using System;
using System.Collections.Generic;

internal static class TypeSystem
{
    internal static Type GetElementType(Type seqType)
    {
        Type enumerableType = FindIEnumerable(seqType);
        if (enumerableType == null)
        {
            // Non-sequence types and string come back unchanged; int stays int, and string stays
            // string.
            return seqType;
        }
        return enumerableType.GetGenericArguments()[0];
    }

    private static Type FindIEnumerable(Type seqType)
    {
        if (seqType == null || seqType == typeof(string))
        {
            return null;
        }

        if (seqType.IsArray)
        {
            // Arrays: int[] yields IEnumerable<int>, so GetElementType returns int.
            return typeof(IEnumerable<>).MakeGenericType(seqType.GetElementType());
        }

        if (seqType.IsGenericType)
        {
            foreach (Type argument in seqType.GetGenericArguments())
            {
                Type enumerable = typeof(IEnumerable<>).MakeGenericType(argument);
                if (enumerable.IsAssignableFrom(seqType))
                {
                    return enumerable;
                }
            }
        }

        // Otherwise, each implemented interface is searched recursively, then the base class chain
        // up to object.
        Type[] interfaces = seqType.GetInterfaces();
        if (interfaces != null && interfaces.Length > 0)
        {
            foreach (Type iface in interfaces)
            {
                Type found = FindIEnumerable(iface);
                if (found != null)
                {
                    return found;
                }
            }
        }

        if (seqType.BaseType != null && seqType.BaseType != typeof(object))
        {
            return FindIEnumerable(seqType.BaseType);
        }

        return null;
    }

    public static bool IsEnumerableType(Type type)
    {
        // Matches by simple name, so this finds the non-generic IEnumerable.
        return type.GetInterface("IEnumerable") != null;
    }

    public static bool IsCollectionType(Type type)
    {
        return type.GetInterface("ICollection") != null;
    }
}
