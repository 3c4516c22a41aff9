/*
 * Empty component; the startup initializer attaches it to the persistent PlayerAI object.
 */
using UnityEngine;

public class AIPlayerPersistent : MonoBehaviour {
}
