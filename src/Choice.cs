using UnityEngine;
using UnityEngine.UI;
using System;

public class Choice : MonoBehaviour {

	Text textComponent;

	/// <summary>
	/// ChoiceCodeText is the bracketed, colour-tagged string shown on screen. ChoiceCode holds only
	/// the bare characters.
	/// </summary>
	string ChoiceCodeText;
	public string ChoiceText;

	public float ChoicePoints;
	public string ChoiceCode; //Different from ChoiceCodeText

	// Use this for initialization
	void Awake()
	{
		textComponent = GetComponent<Text>();
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void AddChoice(string text, float points, int length, string color)
	{
		/*Set the text component*/
		ChoiceCodeText = GenerateRandomCode(length, color);
		textComponent.text = ChoiceCodeText + " " + text;

		/*Set value*/
		ChoicePoints = points;

		/*Get the rectTransform component and recalc height*/
		RectTransform rect  = textComponent.GetComponent<RectTransform>();
		// Height follows the wrapped text so the layout group stacks choices without overlap.
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, textComponent.preferredHeight);
	}

	string GenerateRandomCode(int length, string color)
	{
		// Appending a char to null starts from an empty string.
		ChoiceCode = null; //unset the variable

		// The requested length is forced into 5..8, e.g. 3 becomes 5 and 12 becomes 8.
		length = Mathf.Clamp(length, 5, 8); //min 5 max 8

		string tempCode = "[ ";

		for(int i = 0; i < length; i++)
		{
			char letter;
			//Only set it to alphabet, and number. Should funtion fine.

			switch(UnityEngine.Random.Range(0,2))
			{
				// Range(0,2) yields only 0 or 1.
				case 0:
				// The int Range excludes its max: 48..57 are '0'..'9' and 65..90 are 'A'..'Z'.
				letter = (char)UnityEngine.Random.Range(48, 58); //Numbers 0 - 9
				break;

				case 1:
				letter = (char)UnityEngine.Random.Range(65, 91); //Uppercase
				break;

				default:
				letter = '0';
				break;
			}

			ChoiceCode += letter;
			// Each character is wrapped in a rich-text colour tag followed by a space.
			tempCode += string.Format("<color={0}>{1}</color> ", color, letter);
		}

		tempCode += "]";

		return tempCode;
	}
}
