/*
 * ApplySortCore reorders the inner item list in place, records the property and direction for the
 * IsSorted, SortProperty and SortDirection overrides, then raises a Reset so bound grids redraw.
 * RemoveSortCore only clears those records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Daldevel.TcpSpy.Business
{
	/// <summary>
	/// A BindingList the grids can sort by any public property of T (column SortMode Automatic).
	/// Nulls sort first; values that are not IComparable compare by their text.
	/// </summary>
	public class SortableBindingList<T> : BindingList<T>
	{
		private bool fIsSorted;
		private ListSortDirection fSortDirection;
		private PropertyDescriptor fSortProperty;

		public SortableBindingList()
		{
		}

		private static int CompareValues(object aValue1, object aValue2)
		{
			if (aValue1 == null)
				return aValue2 == null ? 0 : -1;
			if (aValue2 == null)
				return 1;
			// CompareTo is used only between values of one type, since it may throw for another.
			// Otherwise the text is compared, so 10 against "9" sorts "10" before "9".
			if (aValue1 is IComparable && aValue1.GetType() == aValue2.GetType())
				return ((IComparable)aValue1).CompareTo(aValue2);
			return string.Compare(aValue1.ToString(), aValue2.ToString(), StringComparison.CurrentCulture);
		}

		protected override void ApplySortCore(PropertyDescriptor aProperty, ListSortDirection aDirection)
		{
			List<T> lItems = this.Items as List<T>;
			// Items is a List<T> for a list built with the parameterless constructor; otherwise
			// the call changes nothing.
			if (lItems == null)
				return;

			// Descending negates every comparison. List.Sort is unstable, so rows with equal keys
			// may change order.
			int lSign = aDirection == ListSortDirection.Ascending ? 1 : -1;
			lItems.Sort(delegate(T x, T y) { return lSign * CompareValues(aProperty.GetValue(x), aProperty.GetValue(y)); });

			this.fSortProperty = aProperty;
			this.fSortDirection = aDirection;
			this.fIsSorted = true;
			this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		/// <summary>
		/// The items stay in their last sorted order.
		/// </summary>
		protected override void RemoveSortCore()
		{
			this.fIsSorted = false;
			this.fSortProperty = null;
		}

		protected override bool IsSortedCore
		{
			get { return this.fIsSorted; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return this.fSortDirection; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return this.fSortProperty; }
		}

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}
	}
}
