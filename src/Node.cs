/*
 * Lets the player build connections by clicking or dragging over grid points, asking GameManager
 * or the current connection to add or remove nodes, then queueing a tube-state recalculation at
 * the end of the frame. Highlighting works through a flag: changing highlighted clears
 * highlightUpdated, and Update rewrites the outline once and sets it again instead of touching
 * materials every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider))]
public class Node : MonoBehaviour
{
    [HideInInspector]
    public Lock lockList;                               //Locks connect to this
    [HideInInspector]
    public Connection currentlyConnectedTo;             //If it's not null, this node has been hooked up
    public int connectingIndex;                         //The index of this node in the connectionList of currentlyConnectedTo

    [HideInInspector]
    public GameObject doggoPiece;                       //Doggo piece that gets coloured by highlight
    private Renderer doggoRenderer;
    [HideInInspector]
    public bool highlightUpdated;
    private bool _highlighted;
    public bool highlighted
    {
        get
        {
            return _highlighted;
        }
        set
        {
            // Only a real change clears the flag, so assigning the same value again causes no
            // material work.
            if (_highlighted != value)
            {
                highlightUpdated = false;
            }
            _highlighted = value;
        }
    }
    /// <summary>
    /// Added to the connection colour for the outline, e.g. (0.2, 0.4, 0.8, 1) becomes (0.8, 1.0,
    /// 1.4, 1.6), since Color addition does not clamp.
    /// </summary>
    private Color highlightMod = new Color(0.6f, 0.6f, 0.6f, 0.6f);

    public virtual void Start()
    {
        // Portal and StartNode override Start and call this first.
        GameManager.instance.nodes.Add(this);
    }

    void OnMouseOver()
    {
        if (GameManager.levelComplete)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            if (this is Portal && currentlyConnectedTo != null && currentlyConnectedTo.nodes[currentlyConnectedTo.nodes.Count - 2] == this)
            {                
                GameManager.instance.TryRemoveNode(this);
            }
            else if (currentlyConnectedTo != null && currentlyConnectedTo.nodes.Contains(this) && currentlyConnectedTo.nodes[currentlyConnectedTo.nodes.Count - 1] != this)
            {                
                // Clicking a node inside its connection, but not at its end, removes the node
                // right after it, found through connectingIndex.
                if(currentlyConnectedTo.nodes[connectingIndex + 1] != null)                    
                    GameManager.instance.TryRemoveNode(currentlyConnectedTo.nodes[connectingIndex + 1]);
            }
            else
            {                
                // Unconnected nodes and a connection's last node fall through to an add attempt.
                GameManager.instance.TryAddNode(this);
            }

            if (GameManager.instance.currentConnection != null)
                StartCoroutine(CalcTubeStateNextFrame());
        }
        
    }

    public IEnumerator CalcTubeStateNextFrame()
    {
        // Deferring to the end of the frame runs the recalculation after this frame's mouse
        // handlers, so it sees every node change they made.
        yield return new WaitForEndOfFrame();
        GameManager.instance.currentConnection.CalculateTubeState();
    }

    void OnMouseEnter()
    {
        if (GameManager.levelComplete)
            return;
        
        // A held button on entry means a drag, which can backtrack along or extend the current
        // connection.
        if (Input.GetMouseButton(0))
        {
            if (currentlyConnectedTo != null && currentlyConnectedTo == GameManager.instance.currentConnection)
            {
                // Both alternatives make this node the second-to-last one, so dragging back onto
                // it undoes the last step; the start node is accepted even when only two nodes
                // exist.
                if ((currentlyConnectedTo.nodes.Count > 2 && currentlyConnectedTo.nodes[currentlyConnectedTo.nodes.Count - 2] == this) || (this == currentlyConnectedTo.start && currentlyConnectedTo.nodes[currentlyConnectedTo.nodes.Count - 2] == currentlyConnectedTo.start))
                {
                    // A node with a lock list is removed only if it is that list's last node.
                    if (currentlyConnectedTo.nodes[currentlyConnectedTo.nodes.Count - 2].lockList == null || currentlyConnectedTo.nodes[currentlyConnectedTo.nodes.Count - 2].lockList.nodes[currentlyConnectedTo.nodes[currentlyConnectedTo.nodes.Count - 2].lockList.nodes.Count - 1] == this)
                        GameManager.instance.TryRemoveNode(this);
                }

            }

            if (this is Portal)
            {                
                // The otherEnd add runs only when adding this portal succeeded and left it
                // connected, carrying the path through the wraparound.
                if (GameManager.instance.currentConnection != null && GameManager.instance.currentConnection.TryAddNode(this, true))
                {
                    if (currentlyConnectedTo != null)
                        GameManager.instance.currentConnection.TryAddNode((this as Portal).otherEnd);
                }
            }
            else 
            {
                if (GameManager.instance.currentConnection != null)
                    GameManager.instance.currentConnection.TryAddNode(this, true);
            }
            if (GameManager.instance.currentConnection != null)
                StartCoroutine(CalcTubeStateNextFrame());
        }
    }

    

    

    protected void Update()
    {
        //Check highlight, handle any colour modifying
        if(!highlightUpdated)
        {
            if (!highlighted)
            {
                if (doggoPiece != null)
                {
                    // The renderer is found lazily and cached; highlightUpdated stays false until
                    // one exists, so this is retried each frame.
                    if (doggoRenderer == null)
                    {
                        doggoRenderer = doggoPiece.GetComponentInChildren<Renderer>();
                    }
                    if(doggoRenderer != null)
                    {
                        doggoRenderer.material.SetFloat("_OutlineThickness", 0);                                                
                        highlightUpdated = true;
                    }
                }

                if (this is StartNode)
                {
                    // Inactive children are included, and reading material gives each renderer its
                    // own instance.
                    foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
                    {
                        r.material.SetFloat("_OutlineThickness", 0);
                        highlightUpdated = true;
                    }
                }
            }
            else if (highlighted == true)
            {
                if (doggoPiece != null)
                {                    
                    if (doggoRenderer == null)                    
                    {
                        
                        doggoRenderer = doggoPiece.GetComponentInChildren<Renderer>();                                                  
                    }
                    if (doggoRenderer != null)
                    {
                        // Highlighting assumes currentlyConnectedTo is set, since its colour is
                        // read here.
                        doggoRenderer.material.SetColor("_OutlineColour", currentlyConnectedTo.mainCol + highlightMod);
                        doggoRenderer.material.SetFloat("_OutlineThickness", GameManager.instance.highlightSize);
                        highlightUpdated = true;
                    }
                }

                if (this is StartNode)
                {
                    foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
                    {
                        r.material.SetColor("_OutlineColour", currentlyConnectedTo.mainCol + highlightMod);
                        r.material.SetFloat("_OutlineThickness", GameManager.instance.highlightSize);
                    }
                    highlightUpdated = true;
                }
            }
        }

    }
}
