using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChoicesScript : MonoBehaviour {

	RectTransform choicesRect;
	VerticalLayoutGroup choicesGroup;
	ScrollRect choicesScroll;

	public int Length;

	public List<Choice> ChoiceList;

	private void Awake()
	{
		choicesRect = GetComponent<RectTransform>();
		choicesGroup = GetComponent<VerticalLayoutGroup>();
		choicesScroll = GetComponentInParent<ScrollRect>();
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void ResetScroll()
	{
		// A value of 1 is the top of the scroll view.
		choicesScroll.verticalNormalizedPosition = 1.0f;
	}

	/// <summary>
	/// Choices.Count must not exceed ChoiceList.Count, or indexing ChoiceList throws.
	/// </summary>
	public void SetChoices(List<Choice> Choices, int length)
	{
		int i = 0; //Actual Number Of Choices

		//Set the length
		Length = Choices.Count;

		//Loop through all available Choices
		for(int c = 0; c < Choices.Count; c++)
		{
			ChoiceList[c].gameObject.SetActive(true);
			// Only text and points are copied. Each slot gets a fresh random code of the given
			// length.
			ChoiceList[c].AddChoice(Choices[c].ChoiceText, Choices[c].ChoicePoints, length, "#ED4863");
			i++;
		}

		//Loop through all other unadded Choices
		for(int c = i ; c < ChoiceList.Count; c++)
		{
			// Slots beyond the supplied choices are hidden so old entries do not linger.
			ChoiceList[c].gameObject.SetActive(false);
		}

		//Reset Scroll
		ResetScroll();
	}

	public void ClearChoices()
	{
		//Get All Choices
		for(int i = 0; i < ChoiceList.Count; i++)
		{
			ChoiceList[i].gameObject.SetActive(false);
		}

		ResetScroll();
	}
}
