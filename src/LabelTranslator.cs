using UnityEngine;

// Shows the text of LabelKey in the current language on its UILabel; Translator updates it when the language changes.
public class LabelTranslator : MonoBehaviour
{
	public string LabelKey;

	private UILabel label;

	private void Awake()
	{
		label = GetComponent<UILabel>();
		Translator.RegisterLabel(this);
		UpdateText(Translator.GetText(LabelKey));
	}

	public void UpdateText(string text)
	{
		label.text = text;
	}
}
