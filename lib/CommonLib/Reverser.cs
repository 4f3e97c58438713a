using System;
using System.Collections.Generic;
using System.Reflection;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// Sort direction for Reverser.
    /// </summary>
    public static class ReverserInfo
    {
        public enum Direction
        {
            Ascending = 0,
            Descending
        }
    }

    /// <summary>
    /// Compares two objects by one named public property (or field) of their type, e.g.
    /// list.Sort(new Reverser&lt;BELROREL_WORK&gt;(typeof(BELROREL_WORK), "PatientID", ReverserInfo.Direction.Ascending)).
    /// Values compare through IComparable (strings ordinally ignoring case); null sorts first in
    /// ascending order.
    /// </summary>
    public class Reverser<T> : IComparer<T>
    {
        private readonly PropertyInfo m_Property;
        private readonly FieldInfo m_Field;
        private readonly ReverserInfo.Direction m_Direction;

        /// <summary>
        /// A name that is no public property or field of the type throws ArgumentException.
        /// </summary>
        public Reverser(Type type, string name, ReverserInfo.Direction direction)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            if (!string.IsNullOrEmpty(name))
            {
                m_Property = type.GetProperty(name, flags);
                if (m_Property == null)
                {
                    m_Field = type.GetField(name, flags);
                }
            }
            if (m_Property == null && m_Field == null)
            {
                throw new ArgumentException(string.Format("{0} has no property {1}", type.FullName, name), "name");
            }
            m_Direction = direction;
        }

        public int Compare(T x, T y)
        {
            int result = CompareValues(GetValue(x), GetValue(y));
            return m_Direction == ReverserInfo.Direction.Ascending ? result : -result;
        }

        private object GetValue(T item)
        {
            if (item == null)
            {
                return null;
            }
            return m_Property != null ? m_Property.GetValue(item, null) : m_Field.GetValue(item);
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            string sa = a as string;
            if (sa != null)
            {
                return StringComparer.OrdinalIgnoreCase.Compare(sa, b as string);
            }
            IComparable ca = a as IComparable;
            if (ca != null)
            {
                return ca.CompareTo(b);
            }
            return string.CompareOrdinal(a.ToString(), b.ToString());
        }
    }
}
