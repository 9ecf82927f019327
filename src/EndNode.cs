/*
 * A Node subclass holding its start node, connection, eating emitters and bowl renderer. Its Start
 * only defers to the Node base.
 */
using UnityEngine;

public class EndNode : Node {
    public StartNode start;
    public Connection connecter;
    public GameObject eatingEmitters;
    public Renderer bowlRend;


    void Awake()
    {
    }

	// Use this for initialization
	public override void Start () {
        base.Start();
	}
}
