/*
 * Holds only an orbitActive flag and has no behaviour.
 */
using UnityEngine;

public class CameraThingy : MonoBehaviour {
	public bool orbitActive;
}
