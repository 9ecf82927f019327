/*
 * Holds one dog as an ordered chain of grid nodes from its start. TryAddNode checks every rule
 * before it changes anything, then marks each node it takes with this connection and its chain
 * index. CalculateTubeState turns the chain into spawned tube pieces, moves the dog's front to the
 * head and lights the eating effect on a reached bowl. GameManager trims the chain from the head,
 * so the pieces match the chain only after CalculateTubeState runs again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Connection
{
    public StartNode start;
    public List<Node> nodes = new List<Node>();         //From the start to the head, in order
    public List<EndNode> ends;                          //The bowls this dog may eat from
    public Color mainCol;
    public Color secondaryCol;
    private List<GameObject> pieces = new List<GameObject>();

    public Connection(StartNode start, List<EndNode> ends, Color mainCol, Color secondaryCol)
    {
        this.start = start;
        this.ends = ends;
        this.mainCol = mainCol;
        this.secondaryCol = secondaryCol;
        nodes.Add(start);
        start.connectingIndex = 0;
        foreach (EndNode e in ends)
            e.bowlRend.material.color = mainCol;
    }

    public Node head
    {
        get { return nodes[nodes.Count - 1]; }
    }

    public bool fed
    {
        // head as EndNode is null when the head is not a bowl, so a dog counts as fed only when
        // its head is one of its own ends.
        get { return ends.Contains(head as EndNode); }
    }

    /// <summary>
    /// Returns false and changes nothing when any rule fails; with neighbour set, only the first
    /// node taken must be one step from the head.
    /// </summary>
    public bool TryAddNode(Node node, bool neighbour = false)
    {
        if (node.currentlyConnectedTo != null || fed)
            return false;
        if (node is EndNode && !ends.Contains(node as EndNode))
            return false;
        if (neighbour)
        {
            Vector3 step = node.transform.position - head.transform.position;
            // Counts grid steps in x and z: head at 1,0 and node at 2,0 gives 1 and passes, while
            // 2,1 gives 2, so diagonal and distant nodes fail.
            if (Mathf.Abs(step.x) + Mathf.Abs(step.z) != 1)
                return false;
        }

        List<Node> taken = new List<Node> { node };
        if (node.lockList != null)
        {
            //A locked run is only entered at its first node, and then taken whole
            if (node.lockList.nodes[0] != node)
                return false;
            // taken becomes the lock's own list, so the whole run is added after the first node,
            // in the lock's order.
            taken = node.lockList.nodes;
            foreach (Node n in taken)
            {
                if (n.currentlyConnectedTo != null)
                    return false;
            }
        }

        // Reached only after every check has passed, so a refused lock adds none of its nodes.
        foreach (Node n in taken)
        {
            nodes.Add(n);
            n.currentlyConnectedTo = this;
            n.connectingIndex = nodes.Count - 1;
            n.highlighted = true;
        }
        return true;
    }

    public void CalculateTubeState()
    {
        // Every piece from the previous call is destroyed first, so pieces holds only the current
        // chain's tubes.
        foreach (GameObject piece in pieces)
            Object.Destroy(piece);
        pieces.Clear();

        // Only nodes with both a previous and a next node get a piece, so the start and the head
        // get none, and a chain of one or two nodes spawns nothing.
        for (int i = 1; i < nodes.Count - 1; i++)
        {
            Node previous = nodes[i - 1], node = nodes[i], next = nodes[i + 1];
            Vector3 wayIn = node.transform.position - previous.transform.position;
            Vector3 wayOut = next.transform.position - node.transform.position;
            GameObject prefab;
            Vector3 facing = wayIn;
            if (node is Portal && next == (node as Portal).otherEnd)
            {
                prefab = start.downTubePrefab;
            }
            else if (previous is Portal && node == (previous as Portal).otherEnd)
            {
                prefab = start.upTubePrefab;
                facing = wayOut;
            }
            else
            {
                // Example: in along +x (1,0,0) and out along +z (0,0,1) gives 1*1 - 0*0 = 1, a
                // left piece; a straight run gives 0.
                float turn = wayIn.x * wayOut.z - wayIn.z * wayOut.x;      //Above zero turns left, below zero right
                prefab = turn == 0 ? start.straightTubePrefab : turn > 0 ? start.leftTubePrefab : start.rightTubePrefab;
            }

            GameObject spawned = Object.Instantiate(prefab, node.transform.position, Quaternion.LookRotation(facing));
            // Colours alternate by chain position: i = 1 takes mainCol, i = 2 secondaryCol, i = 3
            // mainCol again.
            spawned.GetComponentInChildren<Renderer>().material.color = i % 2 == 1 ? mainCol : secondaryCol;
            pieces.Add(spawned);
            node.doggoPiece = spawned;
            node.highlightUpdated = false;
        }
        head.doggoPiece = null;

        start.doggoFrontParent.transform.position = head.transform.position;
        start.headPosInNodeList = nodes.Count - 1;
        // Only the bowl that is the current head has its emitters on; every other end is switched
        // off.
        foreach (EndNode e in ends)
            e.eatingEmitters.SetActive(e == head);
    }
}
