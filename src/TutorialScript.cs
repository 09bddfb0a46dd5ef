/*
 * Runs a scripted tutorial dialogue. Each message is typed into the sender text one character at a
 * time with a blip sound. Once typing has finished, a mouse click advances a numbered state. Each
 * state shows the next line, sets up a sample pair of choices, unlocks the input field, reports
 * the result, and finally resets points and starts the next round. The typing coroutine and the
 * state counter share the bDoneMessaging and next flags, and the typing status is copied onto the
 * GameScript as well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour
{
    public ChoicesScript Choices;
    public Text SenderName;
    public Button endbutton;
    public Text SenderMessage;
    public Image SenderPic;
    [SerializeField]
    InputField text;

    AudioSource m_audioSource;
    [SerializeField]
    AudioClip m_textBlipSFX;

    /// <summary>
    /// When false, clicks no longer advance the tutorial; case 5 clears it, and Update sets it
    /// again once GameScript reports round -1.
    /// </summary>
    bool next = true;

    /// <summary>
    /// The welcome line comes from Awake, so the first click shows case 1; once state passes 10,
    /// TutorialState matches no case and does nothing.
    /// </summary>
    int state = 1;

    bool bDoneMessaging;




    void Start()
    {
        endbutton.enabled = true;
        m_audioSource = GetComponent<AudioSource>();
    }

    private void Awake()
    {

            // The coroutine waits half a second before its first blip, which gives Start time to
            // assign m_audioSource.
            StartCoroutine(textShowCoroutine(SenderMessage, "Welcome to DRos, Chase."));
    }

    private void Update()
    {
        // Clicks made while a message is still typing are ignored, so no state can be skipped
        // mid-sentence.
        if (Input.GetMouseButtonDown(0)&&next&&bDoneMessaging)
        {
            TutorialState(state);
            state++;
        }
        else if(FindObjectOfType<GameScript>().round == -1)
        {
            if (next == false && bDoneMessaging)
            {
                next = true;
                TutorialState(state);
                state++;
            }
        }
    }

    IEnumerator textShowCoroutine(Text p_textToAlter, string p_messageText)
    {
        // Both flags are cleared first so neither this script nor GameScript advances while the
        // text is still appearing.
        p_textToAlter.text = string.Empty;
        FindObjectOfType<GameScript>().bDoneMessaging = false;
        bDoneMessaging = false;
        yield return new WaitForSeconds(0.5f);
        // Each character costs 0.035 s after the 0.5 s lead-in, so "Incorrect." (10 characters)
        // takes about 0.5 + 10 × 0.035 = 0.85 s.
        for (int i = 0; i < p_messageText.Length; i++)
        {
            // Blips play at quarter volume, and the volume is put back to full once the whole
            // message is shown.
            m_audioSource.volume = 0.25f;
            m_audioSource.PlayOneShot(m_textBlipSFX);
            p_textToAlter.text += p_messageText[i];
            yield return new WaitForSeconds(0.035f);
        }
        m_audioSource.volume = 1.0f;
        bDoneMessaging = true;
        FindObjectOfType<GameScript>().bDoneMessaging = true;
        yield return null;
    }

    private void TutorialState(int i)
    {
        switch(i)
        {
            case 1:
                StartCoroutine(textShowCoroutine(SenderMessage, "I am your guide DoRis"));
                break;

            case 2:
                StartCoroutine(textShowCoroutine(SenderMessage, "MADASHI of Earth sector 02496 has instructed me to guide you through your first day of sorting through Mailware"));
                SenderName.text = "DoRis";
                break;
            case 3:
                StartCoroutine(textShowCoroutine(SenderMessage, "Mailwares are fabricated mails from rival companies often used against your company. Your only task is to type the code of the correct mail and send it to the company"));
                break;
            case 4:
                List<Choice> myChoices = new List<Choice>();
                Choice temp =new Choice { ChoicePoints = 1, ChoiceText = "Dear XXXXXXXX: Regarding your invitation to this Cycle's anniversary, we need a more detailed description of the venue." };
                myChoices.Add(temp);
                temp = new Choice { ChoicePoints = 0, ChoiceText = "Hen l o !!! XXXXXXXX, do u kno da wei to the venue." };
                myChoices.Add(temp);
                // The first choice is worth 1 point and the second 0; the points tally is what
                // case 6 checks.
                Choices.SetChoices(myChoices, 5);
                StartCoroutine(textShowCoroutine(SenderMessage, "One of the two messages was sent by a member of MADASHI's sister company, SADASHI. Your task is to figure out which one they sent and input its respective code below"));
                // The field stays locked until case 5, so no code can be typed before the player
                // is told to send it.
                text.readOnly = true;
                break;
            case 5:
                text.text = string.Empty;
                text.readOnly = false;
                StartCoroutine(textShowCoroutine(SenderMessage, "Now press [ENTER] to send the [MAIL] to HQ"));


                // This flips next to false, so advancing now waits on GameScript in Update rather
                // than on a click.
                next = !next;
                break;

            case 6:
                text.readOnly = true;
                text.text = "Click to CONTINUE";
                // Any points above zero count as the correct mail having been sent.
                if (FindObjectOfType<PointSystem>().Points > 0)
                {
                    StartCoroutine(textShowCoroutine(SenderMessage, "Correct. You've done your job."));
                }
                else
                {
                    StartCoroutine(textShowCoroutine(SenderMessage, "Incorrect."));
                }

                break;

            case 7:
                StartCoroutine(textShowCoroutine(SenderMessage, "The tutorial has now concluded. From here onwards you will be receiving emails from different businesses and sending the wrong code pass will result to consequences, so choose wisely."));
                break;
            case 8:
                StartCoroutine(textShowCoroutine(SenderMessage, "Don't forget you are running on company time."));
                break;

            case 9:
                StartCoroutine(textShowCoroutine(SenderMessage, "Now continue to do your only task."));
                break;
            case 10:
                text.readOnly = false;
                text.text = string.Empty;
                // Points are cleared so the tutorial answer does not count toward the real rounds.
                FindObjectOfType<PointSystem>().ResetPoints();
                FindObjectOfType<GameScript>().NextRound();
                break;


        }
    }
}
