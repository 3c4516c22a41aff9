/*
 * Empty component declaring no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class MasterVolume : MonoBehaviour {
}
