/*
 * Builds new arrays with an item appended, prepended or removed, leaving the input array
 * unchanged, so callers must keep the returned array. Adding treats a null array as empty, while
 * Remove returns null for a null array.
 */
using System.Collections.Generic;

namespace Daldevel.Utils
{

	public static class ArrayUtils
	{
		public static T[] AddRangeToArray<T>(T[] aArray, T[] aObjects)
		{
			List<T> lList;
			if (aArray == null)
			{
				lList = new List<T>();
			}
			else
			{
				lList = new List<T>(aArray);
			}

			lList.AddRange(aObjects);
			return lList.ToArray();
		}

		public static T[] AddToArray<T>(T[] aArray, T aObject)
		{
			List<T> lList;
			if (aArray == null)
			{
				lList = new List<T>();
			}
			else
			{
				lList = new List<T>(aArray);
			}

			lList.Add(aObject);
			return lList.ToArray();
		}

		public static T[] AddAtBeginingToArray<T>(T[] aArray, T aObject)
		{
			List<T> lList;
			if (aArray == null)
			{
				lList = new List<T>();
			}
			else
			{
				lList = new List<T>(aArray);
			}

			lList.Insert(0, aObject);
			return lList.ToArray();
		}

		public static T[] Remove<T>(T[] aArray, T aObject)
		{
			if (aArray == null)
			{
				return aArray;
			}

			List<T> lList = new List<T>(aArray);
			// List.Remove removes only the first element equal to aObject, using default equality.
			lList.Remove(aObject);

			return lList.ToArray();
		}
	}
}
