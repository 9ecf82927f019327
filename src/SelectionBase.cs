using UnityEngine;

/// <summary>
/// When attached to an object in the Editor, clicking on the object in the scene view
/// will always select this gameobject, regardless of whether there are child objects
/// which overlap.
/// </summary>
[AddComponentMenu("PuzzlePuppers/Selection Base")]
[SelectionBase]
public class SelectionBase : MonoBehaviour
{
}
