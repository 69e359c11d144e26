using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Small generic helpers shared by the game's scripts.
/// </summary>
public static class GenericUtils {
	/// <summary>
	/// Reorders the list in place (Fisher-Yates), each order equally likely.
	/// </summary>
	public static void Shuffle<T>(List<T> _list) {
		for(int i = _list.Count - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			T t = _list[i];
			_list[i] = _list[j];
			_list[j] = t;
		}
	}
}
