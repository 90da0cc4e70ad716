/*
 * Orders items by one property read through a PropertyDescriptor, in either direction. Compare
 * reads both values and compares them through whichever one implements IComparable, or else by
 * their strings. For descending order it negates the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IReaper
{
    public class SortCompare<T> : IComparer<T>
    {
        #region Private Members

        private PropertyDescriptor m_property = null;
        private ListSortDirection m_direction = ListSortDirection.Ascending;

        #endregion

        #region Constructor

        public SortCompare(PropertyDescriptor propDesc, ListSortDirection direction)
        {
            m_property = propDesc;
            m_direction = direction;
        }

        #endregion

        #region IComparer<T> Members

        /// <summary>
        /// Compares by the property value, falling back to the right value's comparer with the sign
        /// reversed, then to string comparison. Two null values compare equal.
        /// </summary>
        int IComparer<T>.Compare(T x, T y)
        {
            object objLeft = m_property.GetValue(x);
            object objRight = m_property.GetValue(y);

            int iRet = 0;
            if (objLeft is IComparable)
            {
                iRet = (objLeft as IComparable).CompareTo(objRight);
            }
            else if (objRight is IComparable)
            {
                // The right value's result is negated to keep the left-to-right sense; e.g. left
                // null and right 5: 5.CompareTo(null) is 1, giving -1, so null sorts first.
                iRet = (objRight as IComparable).CompareTo(objLeft) * -1;
            }
            else if (objLeft != null && !objLeft.Equals(objRight))
            {
                // Values that are neither comparable nor equal fall back to text order.
                iRet = objLeft.ToString().CompareTo(objRight == null ? null : objRight.ToString());
            }

            if (m_direction == ListSortDirection.Ascending)
            {
                return iRet;
            }
            else
            {
                // Descending order simply negates the ascending result.
                return iRet * -1;
            }
        }

        #endregion
    }
}
