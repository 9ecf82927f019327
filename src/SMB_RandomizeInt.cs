using UnityEngine;

public class SMB_RandomizeInt : StateMachineBehaviour 
{
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public string intParameter;
    [Tooltip("Non-inclusive as is standard, as this is an int randomizer")]
    public int maxValue;
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Upper bound is exclusive: maxValue 3 gives 0, 1 or 2; maxValue 0 always gives 0.
		animator.SetInteger(intParameter, Random.Range(0, maxValue));
	}	
}
