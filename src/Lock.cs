using System.Collections.Generic;
using UnityEngine;

public class Lock : MonoBehaviour
{
    public List<Node> nodes = new List<Node>();         //A run of nodes taken whole, in this order

    void Awake()
    {
        // Done in Awake so every node knows its lock before any Start or drag.
        foreach (Node n in nodes)
            n.lockList = this;
    }
}
