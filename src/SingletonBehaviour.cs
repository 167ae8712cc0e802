/*
 * Finds the scene object of type T on first access and caches it. While none exists, instance
 * returns null and searches again.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T instance_;
	public static T instance {
		get {
			if (instance_ == null) {
				instance_ = FindObjectOfType(typeof(T)) as T;
			}
			return instance_;
		}
	}
}
