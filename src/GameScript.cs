/*
 * Runs a timed run of incoming messages, one per round. Each NextRound call advances round, and
 * PlayCurrentLevel then types that round's message one letter at a time, sets a sender name and
 * picture, and builds the reply choices with their point values for Choices. For rounds 0 to 19 it
 * also starts a once-a-second tick that drains the signal bar. When the bar runs out, NextRound is
 * called again with no points; InputScript calls NextRound after a matching reply. bDoneMessaging
 * stays false while a message is still being typed, and round 20 or any later round leads to
 * EndGame, which turns the point total into an ending index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameScript : MonoBehaviour {
	
	/// <summary>
	/// Starts two below the first mail. The first NextRound call lands on -1, which no case in
	/// PlayCurrentLevel matches, so nothing is typed, no timer starts and an empty list goes to
	/// Choices; the second call plays round 0.
	/// </summary>
	public int round = -2;
	public ChoicesScript Choices;
	public InputField field;
	public Text SenderName;
	public Text SenderMessage;
	public Image SenderPic;
	/// <summary>
	/// Reply options for the current round, rebuilt on each PlayCurrentLevel call and passed to
	/// Choices.SetChoices.
	/// </summary>
	List<Choice> list = new List<Choice>();

	private AudioSource m_audioSource;

	[SerializeField]
	private AudioClip m_textBlipSFX;

	[SerializeField]
	private AudioClip m_messageNotifSFX;

	/// <summary>
	/// Signal timer counted in one-second ticks: m_elapsedTime counts UpdateSignal calls against
	/// m_timeLimit, and both are reset whenever a round starts.
	/// </summary>
	private float m_timeLimit;
	private float m_elapsedTime;

	/// <summary>
	/// Its fillAmount runs from 1 at the start of a round down toward 0 as time runs out.
	/// </summary>
	[SerializeField]
	private Image m_signalBarMask;

	/// <summary>
	/// Index 0 is the ending portrait and index 4 is fixed for round 16. Other mails draw from 1 to
	/// 5, because integer Random.Range excludes its upper bound, so the array needs at least six
	/// entries.
	/// </summary>
	[SerializeField]
	private Sprite[] senderSprites;

	/// <summary>
	/// False from the start of a typed message until its last letter is out; InputScript.CheckCode
	/// ignores replies while it is false.
	/// </summary>
	public bool bDoneMessaging;

	// Use this for initialization
	void Start () {
		bDoneMessaging = false;
		// Both the notification sound and the typing blips play through this source, so the object
		// needs an AudioSource component.
		m_audioSource = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Types p_messageText into p_textToAlter one character at a time with a blip for each, keeping
	/// the input field read-only throughout. Worked timing: after the 0.5 s pause, a 40-character
	/// message takes 40 × 0.035 = 1.4 s, so replies open about 1.9 s after the round starts, plus a
	/// little for frame timing.
	/// </summary>
	private IEnumerator textShowCoroutine(Text p_textToAlter, string p_messageText)
	{
		field.readOnly = true;
		p_textToAlter.text = string.Empty;
		// StartCoroutine runs this part at once, before the first yield, so the flag is already
		// false when PlayCurrentLevel returns.
		bDoneMessaging = false;
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < p_messageText.Length; i++)
		{
			// PlayOneShot is scaled by the source volume, so blips play at a quarter level. The
			// volume goes back to 1 at the end so later sounds from this source play at full
			// level.
			m_audioSource.volume = 0.25f;
			m_audioSource.PlayOneShot(m_textBlipSFX);
			p_textToAlter.text += p_messageText[i];
			yield return new WaitForSeconds(0.035f);
		}
		m_audioSource.volume = 1.0f;
		bDoneMessaging = true;
		field.readOnly = false;
		yield return null;
	}

	/// <summary>
	/// Stops the running signal timer before advancing, so a timeout and a reply both go through
	/// this one path. The check after PlayCurrentLevel fires only past 20; round 20 itself reaches
	/// EndGame through its own case.
	/// </summary>
	public void NextRound()
	{
		ResetSignal();
		round++;
		PlayCurrentLevel(round);
		if(round > 20)
			EndGame();
	}

	/// <summary>
	/// Called once per second by InvokeRepeating, which finds it by its name string, so renaming it
	/// would silently stop both the timer and the CancelInvoke in ResetSignal. Example with the 30
	/// s limit: after 12 ticks the bar shows 1 - 12/30 = 0.6. When the count reaches the limit the
	/// round ends, and no points are added here.
	/// </summary>
	private void UpdateSignal()
	{
		m_elapsedTime += 1.0f;
		var percentage = m_elapsedTime / m_timeLimit;
		m_signalBarMask.fillAmount = 1.0f - (percentage);
		if(m_elapsedTime >= m_timeLimit)
		{
			NextRound();
		}
	}

	private void ResetSignal()
	{
		m_elapsedTime = 0.0f;
		m_signalBarMask.fillAmount = 1.0f;
		// Cancels every pending UpdateSignal call on this component, so after PlayCurrentLevel
		// restarts it at most one repeating timer is running.
		CancelInvoke("UpdateSignal");
	}

	/// <summary>
	/// Sets up one round: notification sound, timer, typed message, sender and picture, then the
	/// choice list. Levels with no case, such as -1 or 21, still play the sound and reach
	/// SetChoices with an empty list.
	/// </summary>
	void PlayCurrentLevel(int level)
	{
		m_audioSource.PlayOneShot(m_messageNotifSFX);
		// With a zero start delay the first tick fires at once. The bar drops to 29/30 straight
		// away, and the 30th tick, about 29 s in, ends the round. Only the mails, rounds 0 to 19,
		// run the bar: the tutorial's round -1 and the ending's round 20 have none to run out.
		m_timeLimit = 30.0f;
		m_elapsedTime = 0.0f;
		ResetSignal();
		if(level >= 0 && level < 20)
			InvokeRepeating("UpdateSignal", 0.0f, 1.0f);
		// Clear empties the list object handed to Choices last round before a fresh one replaces
		// the field, so anything still holding the old reference sees it empty.
		list.Clear();
		list = new List<Choice>();
		// Each mail case follows one pattern: start typing, set the sender, pick a picture, then
		// add choices worth 0, 1 or 2 points, with round 3 also offering -1. List order does not
		// follow points; in round 2, for instance, the 1-point choice comes second.
		switch (level)
		{
			case 0:
				// Only round 0 sets this here, but the coroutine clears it before its first yield
				// in every round.
				bDoneMessaging = false;
				StartCoroutine(textShowCoroutine(SenderMessage, "Dear XXXXXXXXX : ______________"));
				SenderName.text = "mig-nyonflorist@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice = new Choice();
				choice.ChoicePoints = 1;
				choice.ChoiceText = "Your request for more flowers has been delivered. You may now pick them up at XXXX-XXXX-XXX-XXXX";
				list.Add(choice);
				choice = new Choice();
				choice.ChoicePoints = 0;
				choice.ChoiceText = "Your request for more chocolate has been delivered. You may now pick them up at XXXX-XXXX-XXX-XXXX";
				list.Add(choice);
				break;
			case 1:
				StartCoroutine(textShowCoroutine(SenderMessage, "Dear XXXXXXXXXX : There's been a mix up with your order of _____________"));
				SenderName.text = "fluffcare@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice1 = new Choice();
				choice1.ChoicePoints = 1;
				choice1.ChoiceText = "I-appreciate-you-a-lot bears, so to compensate for our mistake we've added more bears to your package";
				list.Add(choice1);
				choice1 = new Choice();
				choice1.ChoicePoints = 0;
				choice1.ChoiceText = "I-appreciate-you-a-lot bears, so we'll be cancelling your order";
				list.Add(choice1);
				break;
			case 2:
				StartCoroutine(textShowCoroutine(SenderMessage, "Dear XXXXXXXXXX : Our shipping services delivers ____________"));
				SenderName.text = "lunashipping@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice2 = new Choice();
				choice2.ChoicePoints = 0;
				choice2.ChoiceText = "to other planets";
				list.Add(choice2);
				choice2 = new Choice();
				choice2.ChoicePoints = 1;
				choice2.ChoiceText = "only to earth";
				list.Add(choice2);
				break;
			case 3:
				StartCoroutine(textShowCoroutine(SenderMessage, "We've received your letter of apology and ____________"));
				SenderName.text = "MADASHI@edge.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice3 = new Choice();
				choice3.ChoicePoints = 0;
				choice3.ChoiceText = "We sympathize with you. We apologize for all the wrong we've done. We hope that we can work together in the future.";
				list.Add(choice3);
				choice3 = new Choice();
				choice3.ChoicePoints = 1;
				choice3.ChoiceText = "We appreciate your efforts of showing concern about our company's relationship, but we refuse to work with you.";
				list.Add(choice3);
				choice3 = new Choice();
				choice3.ChoicePoints = -1;
				choice3.ChoiceText = "it was a really good letter send nodes next time.";
				list.Add(choice3);
				break;
			case 4:
				StartCoroutine(textShowCoroutine(SenderMessage, "Good day beloved customer _____________"));
				SenderName.text = "catsfuryou@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice4 = new Choice();
				choice4.ChoicePoints = 1;
				choice4.ChoiceText = "would it be pawsible for you to sponsor our chawity";
				list.Add(choice4);
				choice4 = new Choice();
				choice4.ChoicePoints = 0;
				choice4.ChoiceText = "s PON SOR OUR CHARITY PW Ea se";
				list.Add(choice4);
				break;
			case 5:
				StartCoroutine(textShowCoroutine(SenderMessage, "Hello ColorStroke fans we're currently ______________"));
				SenderName.text = "colorstroke@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice5= new Choice();
				choice5.ChoicePoints = 1;
				choice5.ChoiceText = "Offering a new promo where you get 25% off your first paint job";
				list.Add(choice5);
				choice5 = new Choice();
				choice5.ChoicePoints = 0;
				choice5.ChoiceText = "Offering a new promo where we give you 25% after you've given us your credentials";
				list.Add(choice5);
				break;
			case 6:
				StartCoroutine(textShowCoroutine(SenderMessage, "Good day XXXXXXXX: We were notified by our courier that our package has been delivered to your area. Would you kindly _____________"));
				SenderName.text = "SADASHI@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice6 = new Choice();
				choice6.ChoicePoints = 0;
				choice6.ChoiceText = "drop off our package to our new building";
				list.Add(choice6);
				choice6 = new Choice();
				choice6.ChoicePoints = 1;
				choice6.ChoiceText = "inform your employees that one of our staff will be coming over to pick up our package";
				list.Add(choice6);
				choice6 = new Choice();
				choice6.ChoicePoints = 2;
				choice6.ChoiceText = "hold our package. The courier will be arriving at your building to pick up our package.";
				list.Add(choice6);
				break;
			case 7:
				StartCoroutine(textShowCoroutine(SenderMessage, "-- We've received your inquiry on our latest product and how it won't operate. Here are some steps on how to fix it: _______________"));
				SenderName.text = "bronzetechsupport@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice7 = new Choice();
				choice7.ChoicePoints = 0;
				choice7.ChoiceText = "Try turning it on and off";
				list.Add(choice7);
				choice7 = new Choice();
				choice7.ChoicePoints = 1;
				choice7.ChoiceText = "Simply hold the power button together with the . . . ";
				list.Add(choice7);
				break;
			case 8:
				StartCoroutine(textShowCoroutine(SenderMessage, "-- We are expecting your shipment to arrive 2 days from now."));
				SenderName.text = "werhaus@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice8 = new Choice();
				choice8.ChoicePoints = 0;
				choice8.ChoiceText = "We'll be sending the goods 4 days from now";
				list.Add(choice8);
				choice8 = new Choice();
				choice8.ChoicePoints = 1;
				choice8.ChoiceText = "We'll send it A.S.A.P.";
				list.Add(choice8);
				break;
			case 9:
				StartCoroutine(textShowCoroutine(SenderMessage, "I would like to ________________"));
				SenderName.text = "MADASHI@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice9 = new Choice();
				choice9.ChoicePoints = 1;
				choice9.ChoiceText = "Congratulate you on your award!";
				list.Add(choice9);
				choice9 = new Choice();
				choice9.ChoicePoints = 2;
				choice9.ChoiceText = "Congrats on your award. We're hosting a part in commemoration of your victory.";
				list.Add(choice9);
				choice9 = new Choice();
				choice9.ChoicePoints = 0;
				choice9.ChoiceText = "g ood job br o.";
				list.Add(choice9);
				break;
			case 10:
				StartCoroutine(textShowCoroutine(SenderMessage, "Your bill has been sent please pay them immediately at ____"));
				SenderName.text = "merlanya@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice10 = new Choice();
				choice10.ChoicePoints = 1;
				choice10.ChoiceText = "Your nearest branch or at our website!";
				list.Add(choice10);
				choice10 = new Choice();
				choice10.ChoicePoints = 0;
				choice10.ChoiceText = "mistermountaindew@edgemail.com";
				list.Add(choice10);
				break;
			case 11:
				StartCoroutine(textShowCoroutine(SenderMessage, "This email is to notify you that your latest transaction of 100,000 credits was not able to go through ___"));
				SenderName.text = "galacticbank@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice11 = new Choice();
				choice11.ChoicePoints = 1;
				choice11.ChoiceText = "as we were processing your transaction, a maintenance occurred.";
				list.Add(choice11);
				choice11 = new Choice();
				choice11.ChoicePoints = 0;
				choice11.ChoiceText = "because your account got deleted. Please pay an addition renewal fee to Mark Zucc.";
				list.Add(choice11);
				break;
			case 12:
				StartCoroutine(textShowCoroutine(SenderMessage, "We're holding a party in celebration for our 10th anniversary."));
				SenderName.text = "SADASHI@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice12 = new Choice();
				choice12.ChoicePoints = 0;
				choice12.ChoiceText = "We need 100,000 credits from you for this to happen.";
				list.Add(choice12);
				choice12 = new Choice();
				choice12.ChoicePoints = 1;
				choice12.ChoiceText = "We invite you to join our celebration!";
				list.Add(choice12);
				choice12 = new Choice();
				choice12.ChoicePoints = 2;
				choice12.ChoiceText = "We invite you to join our celebration together with the CEO of BADASHI so you guys can patch things up.";
				list.Add(choice12);
				break;
			case 13:
				StartCoroutine(textShowCoroutine(SenderMessage, "Our coffee synthesizer has broken down, leaving our employees quickly tired and grouchy without their coffee."));
				SenderName.text = "sugarstar@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice13 = new Choice();
				choice13.ChoicePoints = 1;
				choice13.ChoiceText = "We are requesting 10,000 credits for the coffee machine to be fixed.";
				list.Add(choice13);
				choice13 = new Choice();
				choice13.ChoicePoints = 0;
				choice13.ChoiceText = "We decided to buy packs of cheap coffee candy instead.";
				list.Add(choice13);
				break;
			case 14:
				StartCoroutine(textShowCoroutine(SenderMessage, "We've _____________"));
				SenderName.text = "lunashipping@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice14 = new Choice();
				choice14.ChoicePoints = 0;
				choice14.ChoiceText = "found traces of illegal substances in your package. We'll get rid of the evidence for you in exchange of goods.";
				list.Add(choice14);
				choice14 = new Choice();
				choice14.ChoicePoints = 1;
				choice14.ChoiceText = "made a mistake in regards of your package. Your package is currently within the hands of our branch in Pluto.";
				list.Add(choice14);
				break;
			case 15:
				StartCoroutine(textShowCoroutine(SenderMessage, "We've received an anonymous tip that your company has access to unauthorized goods. We ____________"));
				SenderName.text = "MADASHI@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice15 = new Choice();
				choice15.ChoicePoints = 2;
				choice15.ChoiceText = "will be exposing your company to the media about your doings.";
				list.Add(choice15);
				choice15 = new Choice();
				choice15.ChoicePoints = 0;
				choice15.ChoiceText = "will keep your secret safe from us as long as you will comply to our bidding.";
				list.Add(choice15);
				choice15 = new Choice();
				choice15.ChoicePoints = 1;
				choice15.ChoiceText = "are open to negotiations as we hide the truth from the public.";
				list.Add(choice15);
				break;
			case 16:
				StartCoroutine(textShowCoroutine(SenderMessage, "With the increase of sales of our Chicken Fillet Mignon, your payment is insufficent."));
				SenderName.text = "mcjollyking@edgemail.com";
				// Round 16 always shows the same picture instead of a random one.
				SenderPic.sprite = senderSprites[4];
				Choice choice16 = new Choice();
				choice16.ChoicePoints = 1;
				choice16.ChoiceText = "We recommend paying an extra 1,000 credits for your order.";
				list.Add(choice16);
				choice16 = new Choice();
				choice16.ChoicePoints = 0;
				choice16.ChoiceText = "We can only accommodate food to half of your guest, the remaining will be eating outside food.";
				list.Add(choice16);
				break;
			case 17:
				StartCoroutine(textShowCoroutine(SenderMessage, "-- We have received numerous feedback from our products. We'd like to offer you ___________"));
				SenderName.text = "bronzetechsupport@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice17 = new Choice();
				choice17.ChoicePoints = 0;
				choice17.ChoiceText = "our latest product for the price of two!";
				list.Add(choice17);
				choice17 = new Choice();
				choice17.ChoicePoints = 1;
				choice17.ChoiceText = "a discount for your continuous support!";
				list.Add(choice17);
				break;
			case 18:
				StartCoroutine(textShowCoroutine(SenderMessage, "-- Recently our sales have been plummeting due to poor marketing. We ____________"));
				SenderName.text = "SADASHI@edgemail.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice18 = new Choice();
				choice18.ChoicePoints = 2;
				choice18.ChoiceText = "suggest that more money must be put into our company to gather more resources to increase our sales.";
				list.Add(choice18);
				choice18 = new Choice();
				choice18.ChoicePoints = 0;
				choice18.ChoiceText = "would like to ask for the help of your marketing staff to give a workshop to our staff.";
				list.Add(choice18);
				choice18 = new Choice();
				choice18.ChoicePoints = 1;
				choice18.ChoiceText = "would do our best to turn our situation around in this following quarters.";
				list.Add(choice18);
				break;
			case 19:
				StartCoroutine(textShowCoroutine(SenderMessage, "Would you like to update?"));
				SenderName.text = "update@windows.com";
				SenderPic.sprite = senderSprites[UnityEngine.Random.Range(1, 6)];
				Choice choice19 = new Choice();
				choice19.ChoicePoints = 0;
				choice19.ChoiceText = "Yes";
				list.Add(choice19);
				choice19 = new Choice();
				choice19.ChoicePoints = 1;
				choice19.ChoiceText = "No";
				list.Add(choice19);
				break;
			// The ending round: no message, no timer and no choices, only the ending picture
			// before EndGame.
			case 20:
				SenderPic.sprite = senderSprites[0];
				EndGame();
				break;
		}
		// Runs for every level, including 20 after EndGame has already run; the second argument is
		// a random integer from 5 to 8.
		Choices.SetChoices(list, UnityEngine.Random.Range(5,9));
	}

	/// <summary>
	/// Reads the total from the scene's PointSystem and picks an ending: above 22 gives 2, above 15
	/// up to 22 gives 0, and 15 or less gives 1. The choice values in rounds 0 to 19 add up to at
	/// most 25 (fifteen rounds top out at 1, five at 2). Counting only those, ending 2 allows
	/// missing at most two points: 23 gives 2, 20 gives 0 and 15 gives 1. Both PointSystem and
	/// EndingScript must be in the scene.
	/// </summary>
	void EndGame()
	{
		var pts = FindObjectOfType<PointSystem>().Points;
		if(pts > 22)
		{
			FindObjectOfType<EndingScript>().ending = 2;
		}
		else if(pts > 15)
		{
			FindObjectOfType<EndingScript>().ending = 0;
		}
		else
		{
			FindObjectOfType<EndingScript>().ending = 1;
		}
		// Called only after ending is set, so EndingState sees the chosen index.
		FindObjectOfType<EndingScript>().EndingState(1);
	}
}
