using UnityEngine;

/// <summary>
/// Holds the StartNode reference only; nothing in this class assigns it.
/// </summary>
public class OwnerRef : MonoBehaviour
{
    public StartNode start;              //The start of each connection (owner of all connections with same start node)
}
