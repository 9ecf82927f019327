using UnityEngine;
using SolriVia;

/// <summary>
/// Attach this script to buttons and play sounds.
/// Depending on the type, different sounds are chosen.
/// </summary>
public class ButtonSoundEventHandler : UGUIBehaviour
{
	/// <summary>
	/// Only used for button clicks; toggles pick the sound from their new state.
	/// </summary>
	[SerializeField]
	private Type type;
	
	private UnityEngine.UI.Toggle toggle;
	
	private void Start()
	{
		toggle = GetComponent<UnityEngine.UI.Toggle>();
		// A Button takes priority; the Toggle listener is added only when no button is found.
		if (button) button.onClick.AddListener(OnClick);
		else if (toggle) toggle.onValueChanged.AddListener(OnToggle);
	}
	
	private void OnToggle(bool state)
	{
		if (!state) GlobalSounds.PlayGlobal("Reject");
        else GlobalSounds.PlayGlobal("Accept");
	}
	
	private void OnClick()
	{
		switch(type)
		{
			case Type.accept: GlobalSounds.PlayGlobal("Accept"); break;
			case Type.reject: GlobalSounds.PlayGlobal("Reject"); break;
		}
	}
	
	private enum Type
	{
		accept,
		reject,
	}
}
