using System.Collections.Generic;

namespace Daldevel.Utils
{

	/// <summary>
	/// Each method builds a new array and leaves the input unchanged.
	/// </summary>
	public static class ArrayUtils
	{
		public static T[] AddRangeToArray<T>(T[] aArray, T[] aObjects)
		{
			List<T> aList;
			if (aArray == null)
			{
				aList = new List<T>();
			}
			else
			{
				aList = new List<T>(aArray);
			}

			aList.AddRange(aObjects);
			return aList.ToArray();
		}

		public static T[] AddToArray<T>(T[] aArray, T aObject)
		{
			List<T> aList;
			if (aArray == null)
			{
				aList = new List<T>();
			}
			else
			{
				aList = new List<T>(aArray);
			}

			aList.Add(aObject);
			return aList.ToArray();
		}

		public static T[] AddAtBeginingToArray<T>(T[] aArray, T aObject)
		{
			List<T> aList;
			if (aArray == null)
			{
				aList = new List<T>();
			}
			else
			{
				aList = new List<T>(aArray);
			}

			aList.Insert(0, aObject);
			return aList.ToArray();
		}

		/// <summary>
		/// Removes only the first equal element; a null array is returned as null.
		/// </summary>
		public static T[] Remove<T>(T[] aArray, T aObject)
		{
			if (aArray == null)
			{
				return aArray;
			}

			List<T> aList = new List<T>(aArray);
			aList.Remove(aObject);

			return aList.ToArray();
		}
	}
}
