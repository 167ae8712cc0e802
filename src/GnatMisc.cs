/*
 * Random and math helpers: integer draws that skip excluded values, a shuffle, a random enum
 * member, a modulo that never returns negatives, and two Vector3 projections. The shuffle and enum
 * pick use the shared generator, and NextExcluding uses whichever generator it is called on.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Shared generator for the helpers below that take none and for sound selection elsewhere; System.Random is not
/// thread-safe, so use it only from the main thread.
/// </summary>
public static class GnatMisc {
	public static System.Random random = new System.Random();

	public static int NextExcluding(this System.Random rand, int maxValue, int excluding) {
		// Draws from 0 to maxValue-2 and shifts results at or above excluding up by one. With
		// maxValue 5 and excluding 2, the draws 0, 1, 2, 3 become 0, 1, 3, 4.
		var result = rand.Next(maxValue - 1);
		if (result >= excluding) result++;
		return result;
	}
	public static int NextExcluding(this System.Random rand, int maxValue, IEnumerable<int> excluding) {
		var result = rand.Next(maxValue - excluding.Count());
		// Ascending order lets one result step past each exclusion in turn. With maxValue 6 and
		// excluding {3,1}, a draw of 2 passes 1 to become 3, then passes 3 to become 4.
		foreach (var e in excluding.OrderBy(x => x)) if (e <= result) result++;
		return result;
	}
	public static IEnumerable<T> RandomPermutation<T>(IEnumerable<T> sequence) {
		var array = sequence.ToArray();
		for (var i = 0; i < array.Length - 1; i++) {
			var j = random.Next(i + 1, array.Length);
			var sub = array[i];
			array[i] = array[j];
			array[j] = sub;
		}

		return array;
	}
	
	public static T RandomEnumValue<T>() {
		var val = Enum.GetValues(typeof(T));
		return (T)val.GetValue(random.Next(val.Length));
	}
	
	public static int mod(int x, int m) {
		var result = x%m;
		// Shifts a negative remainder into range, so mod(-3, 5) gives 2.
		return result < 0 ? result + m: result;
	}
	
	/// <summary>
	/// The formula assumes planeNormal has unit length.
	/// </summary>
	public static Vector3 ProjectOntoPlane(this Vector3 vec, Vector3 planeNormal) { return vec - Vector3.Dot(vec, planeNormal) * planeNormal; }
	public static Vector3 Project(this Vector3 vec, Vector3 targetVec) { return Vector3.Project(vec, targetVec); }
}
