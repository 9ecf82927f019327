using System.Collections.Generic;
using UnityEngine;

public class StartNode : Node
{
    public GameObject doggoFrontParent;                         //Child of startnode, positioned with rotation to face upwards, contains the below doggo bits
    public GameObject doggoBackParent;
    public List<EndNode> ends = new List<EndNode>();            //Connections can have more than one end

    public GameObject straightTubePrefab;
    public GameObject leftTubePrefab;
    public GameObject rightTubePrefab;
    public GameObject downTubePrefab;
    public GameObject upTubePrefab;

    public GameObject doggoActualFront;                         //Actual model that gets spawned in
    public GameObject doggoActualBack;

    public GameObject backTwoSpaceTube;                         //Tube spawned next to starting node for longer lengths
    public GameObject frontTwoSpaceTube;

    public Color mainColour;                                    //Main tube colour
    public Color secondaryColour;                               //Alternate tube colour

    public int headPosInNodeList;                                //need to know where the dog's head is in its node list
    public Animator frontAnim;
    public Animator backAnim;
    /// <summary>
    /// Reads GameManager.instance in Awake, so the GameManager must be set up before any StartNode
    /// wakes.
    /// </summary>
    void Awake()
    {
        mainColour = GameManager.instance.GetDogColour();
        // Forces world rotation to identity, cancelling any parent rotation.
        transform.rotation = Quaternion.identity;   //The rhino doesn't know about any parent rotations
        // Front and back share one random speed between 0.8 and 1.2, keeping both halves in step.
        backAnim.speed = frontAnim.speed = Random.Range(0.8f,1.2f);
    }

    public override void Start()
    {
        base.Start();

        // mainColour was set in Awake; base.Start registers the node before its Connection is
        // created and added.
        currentlyConnectedTo = new Connection(this, ends, mainColour, secondaryColour);
        GameManager.instance.connections.Add(currentlyConnectedTo);
    }

    void OnDrawGizmos()
    {
        if(ends.Count != 0)
        {
            Vector3 start = transform.position + Vector3.up;
            foreach (EndNode e in ends)
            {
                Vector3 end = e.transform.position + Vector3.up;
                Gizmos.DrawLine(start, end);
            }
        }
    }
}
