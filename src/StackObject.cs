using UnityEngine;

/// <summary>
/// A field's stack of objects; nothing uses its members yet.
/// </summary>
public class StackObject : MonoBehaviour {
}
