using UnityEngine;

public class Bulb : Node
{
    //A node with a treat, lit while a dog covers it
    public bool active
    {
        get { return currentlyConnectedTo != null; }
    }

    public override void Start()
    {
        base.Start();
        GameManager.instance.bulbs.Add(this);
    }
}
