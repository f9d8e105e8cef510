/*
 * Extension methods that copy an array into a new List or a List into a new array; null or empty
 * input yields a new empty collection.
 */
using UnityEngine;
using System.Collections.Generic;
public static class MeleeHelper {
	public static List<T> vToList<T>(this T[] array)
	{
		List<T> list = new List<T>();
		if (array==null || array.Length==0) {
			return list;
		}
		for (int i=0; i<array.Length;i++) {
			list.Add (array[i]);
		}
		return list;
	}
	public static  T[] vToArray<T>(this List<T> list)
	{
		if (list==null || list.Count==0) {
			return new T[0];
		}
		T[] arr = new T[list.Count];
		for (int i=0; i<list.Count; i++) {
			arr [i] = list [i];
		}
		return arr;
	}

}
