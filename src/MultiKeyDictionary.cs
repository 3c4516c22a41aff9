/*
 * Two-level dictionary whose outer indexer creates a missing inner dictionary on read, so d[a][b]
 * = v needs no setup.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get 
		{
			if (!ContainsKey(key)) 
			{
				Add(key, new Dictionary<T2, T3>());
			}
			Dictionary<T2, T3> returnVal;
			TryGetValue(key, out returnVal);
			return returnVal;
		}
	}

	/// <summary>
	/// Checks both levels without creating anything, unlike the indexer.
	/// </summary>
	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> returnVal = null;
		TryGetValue(key1, out returnVal);
		if (returnVal == null)
			return false;
		
		return returnVal.ContainsKey(key2);
	}
}
