/*
 * Reads the player's typed reply and, on Enter, checks it against the current choices. A match
 * adds that choice's points and moves GameScript to the next round; a miss triggers a camera
 * glitch and sets repeat. Update then keeps the field showing ERROR, with buttons disabled, until
 * two seconds pass from when CheckCode reset the clock.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputScript : MonoBehaviour {

	public InputField field;
	public ChoicesScript Choices;
	public GameScript script;
	bool repeat;
	/// <summary>
	/// Starts above the 2 s error window, so nothing is blocked before the first check.
	/// </summary>
	float elapsedTime = 10;
	[SerializeField]
	Button button;

	[SerializeField]
	private AudioClip[] m_typingSFXArray;

	private AudioSource m_audioSource;
	[SerializeField]
	private AudioClip m_messageSentSFX;


	// Use this for initialization
	void Start () {
		m_audioSource = GetComponent<AudioSource>();
		field.Select();
		field.ActivateInputField();

	}
	
	// Update is called once per frame
	void Update () {
		field.caretWidth = 10;
		elapsedTime += Time.deltaTime;

		if (repeat)
			ErrorMessage(2.0f);
	
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			if(!repeat)
				CheckCode();
		}
	}

	public void PlayTypingSFX()
	{
		// Integer Random.Range excludes 3, so this picks among the first three clips.
		m_audioSource.PlayOneShot(m_typingSFXArray[UnityEngine.Random.Range(0, 3)]);

	}

	void ErrorMessage(float time)
	{
		if(elapsedTime < time)
		{
			button.enabled = false;
			FindObjectOfType<Button>().enabled = false;
			field.text = "ERROR";
			field.readOnly = true;
		}
		else if(elapsedTime >= time)
		{
			button.enabled = true;
			FindObjectOfType<Button>().enabled = true;
			field.text = string.Empty;
			field.ActivateInputField();
			repeat = false;
			field.readOnly = false;
		}
	}

	public void CheckCode()
	{
		var gameScript = FindObjectOfType<GameScript>();
		if(!gameScript.bDoneMessaging)
		{
			return;
		}
		bool wrongCode = true;
		elapsedTime = 0;
		for (int x = 0; x < Choices.Length; x++)
		{
			// The typed text is uppercased before the exact comparison, so only uppercase
			// ChoiceCodes can match.
			if(Choices.ChoiceList[x].ChoiceCode == field.text.ToUpper())
			{
				FindObjectOfType<PointSystem>().AddPoints(Choices.ChoiceList[x].ChoicePoints);
				wrongCode = false;
				script.NextRound();
				break;
			}
		}
		if (wrongCode)
		{
			CameraEffects.Instance.TriggerGlitch();
		}
		else
		{
			m_audioSource.PlayOneShot(m_messageSentSFX);

		}
		field.text = string.Empty;
		repeat = wrongCode;
		field.ActivateInputField();
	}
}
