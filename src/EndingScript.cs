/*
 * Plays a click-through ending sequence. Once ending is 0 or higher, each mouse click calls
 * EndingState with the state counter and then increments it, but only when no message is still
 * typing. For ending 0 the step picks the line to show, while endings 1 and 2 always show one
 * fixed line and trigger the glitch. Messages are typed by a coroutine that clears bDoneMessaging
 * until it finishes, which holds off further clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EndingScript : MonoBehaviour
{
    public ChoicesScript Choices;

    public Button endbutton;
    public GameObject choc;

    public Text SenderName;
    public Text SenderMessage;
    public Image SenderPic;

    [SerializeField] private InputField text;

    AudioSource m_audioSource;

    [SerializeField] private AudioClip m_textBlipSFX;

    bool next = true;
    /// <summary>
    /// Starts at 2, so clicks never reach case 1 of ending 0; the first click shows case 2, and
    /// steps past 5 match no case.
    /// </summary>
    int state = 2;

    public int ending = -1;


    /// <summary>
    /// Starts true so the first click after ending is set is not blocked.
    /// </summary>
    bool bDoneMessaging = true;

    // Use this for initialization
    void Start()
    {
        m_audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Endings 1 and 2 ignore state, so each later click retypes the same message and triggers
        // the glitch again.
        if(Input.GetMouseButtonDown(0) && ending>=0 && bDoneMessaging)
        {
            EndingState(state);
            state++;
        }
    }

    IEnumerator textShowCoroutine(Text p_textToAlter,string p_messageText)
    {
        p_textToAlter.text = string.Empty;
        // Cleared before the half-second wait, so clicks are also ignored during that pause.
        bDoneMessaging = false;
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < p_messageText.Length; i++)
        {
            m_audioSource.PlayOneShot(m_textBlipSFX);

            p_textToAlter.text += p_messageText[i];
            // A 20-character message takes about 0.5 + 20 × 0.035 = 1.2 seconds, with one blip per
            // character.
            yield return new WaitForSeconds(.035f);
        }
        bDoneMessaging = true;
        yield return null;
    }

    public void EndingState(int i)
    {
        endbutton.enabled = false;
        choc.SetActive(false);

        if (ending == 0)
        {
            text.text = "CLICK TO CONTINUE";
            switch (i)
            {
                case 1:
                    StartCoroutine(textShowCoroutine(SenderMessage, "Congratulations on finishing your task."));
                    break;
                case 2:
                    StartCoroutine(textShowCoroutine(SenderMessage, "We hope that you maintain this quality of work, for you will be working with us--"));
                    SenderName.text = "DoRis";
                    break;
                case 3:
                    StartCoroutine(textShowCoroutine(SenderMessage, "for a very long time"));
                    break;
                case 4:
                    StartCoroutine(textShowCoroutine(SenderMessage, "theres no escape from closed doors"));
                    break;
                case 5:
                    CameraEffects.Instance.TriggerGlitchDeath();
                    StartCoroutine(textShowCoroutine(SenderMessage, "theres no escape from us"));
                    break;
            }
        }
        else if (ending == 1)
        {
            StartCoroutine(textShowCoroutine(SenderMessage, "You've failed to do your only task. You've sent multiple Mailware to our company and for that --"));
            CameraEffects.Instance.TriggerGlitchDeath();
        }
        else if (ending == 2)
        {
            StartCoroutine(textShowCoroutine(SenderMessage, "You've failed to do your only task. You forged a good relationship between the rival company and your company through false information"));
            CameraEffects.Instance.TriggerGlitchDeath();
        }
    }
}
