using UnityEngine;
using UnityEngine.UI;

namespace SolriVia
{
	/// <summary>
	/// Base for behaviours on UI objects: the Button and Text beside them, fetched on first use.
	/// </summary>
	public class UGUIBehaviour : MonoBehaviour
	{
		private Button _button;
		private Text _text;

		public Button button
		{
			get { if (_button == null) _button = GetComponent<Button>(); return _button; }
		}

		public Text text
		{
			get { if (_text == null) _text = GetComponent<Text>(); return _text; }
		}
	}
}
