using UnityEngine;

public class Portal : Node
{
    //A node for wraparound functionality
    public Portal otherEnd;                                 //The "other" end of this portal
    private Color col;

    public override void Start()
    {
        base.Start();
        // Pairs both ends when only one side was assigned; an otherEnd that is already set is
        // never overwritten.
        if (otherEnd != null && otherEnd.otherEnd == null)
            otherEnd.otherEnd = this;
    }

    //Draw line between itself and its opposite portal
    void OnDrawGizmos()
    {
        if(otherEnd)
        Gizmos.DrawLine(transform.position + Vector3.up, otherEnd.transform.position + Vector3.up);
    }
}
