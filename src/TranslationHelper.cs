using UnityEngine;
using UnityEngine.UI;

public class TranslationHelper : MonoBehaviour 
{
	private string key;

	// Use this for initialization
	void Start () 
	{
		// The text authored in the scene is the lookup key. It is read once, before translating
		// overwrites it.
		key = GetComponent<Text>().text;
		Translate();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void Translate()
	{
		Text text = GetComponent<Text>();
		text.text = Localizer.GetStringForKey(key);
	}
}
