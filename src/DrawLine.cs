/*
 * Every frame, including in the editor, draws a magenta debug line between this object and
 * endPosition, with both ends raised by yOffset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawLine : MonoBehaviour {
    [SerializeField]
    GameObject endPosition;
    [SerializeField]
    float yOffset = 1.5f;

    // Update is called once per frame
    void Update () {
        Debug.DrawLine(transform.position + Vector3.up * yOffset, endPosition.transform.position + Vector3.up * yOffset, Color.magenta);
	}
}
