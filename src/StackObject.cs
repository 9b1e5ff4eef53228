using UnityEngine;

/// <summary>
/// Held by FieldController.stack; nothing calls a member of it.
/// </summary>
public class StackObject : MonoBehaviour {
}
