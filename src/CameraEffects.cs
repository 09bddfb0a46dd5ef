using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide singleton reached through Instance.
/// </summary>
public class CameraEffects : MonoBehaviour {
    public static CameraEffects Instance; 
    //Camera Components
	private Animator cameraHolderAnimator;
	//SFX Stuff
	private AudioSource m_audioSource;
	[SerializeField] 
	private AudioClip m_glitchSFX;

	//the blackout board animator
	[SerializeField]
	private Animator blackoutAnimator;

	//for the webcam
	public RawImage m_webcamImage;
	private WebCamDevice[] m_webcamDevices; //available webcams

    private void Awake()
    {
        // If an instance already exists, this object is destroyed.
        if (Instance != null)
            Destroy(this.gameObject);
        // The webcam list is read once at startup, so a camera plugged in later is not seen.
        m_webcamDevices = WebCamTexture.devices;
		m_audioSource = GetComponent<AudioSource> ();
		cameraHolderAnimator = GetComponent<Animator> ();
        Instance = this;
    }
	/// <summary>
	/// Triggers the camera glitch.
	/// </summary>
	public void TriggerGlitch(){
         
		m_audioSource.PlayOneShot (m_glitchSFX);
		cameraHolderAnimator.SetTrigger ("GlitchTrigger");
	}

	/// <summary>
	/// Triggers the blackout sequence.
	/// </summary>
	public void TriggerBlackout(){      
		// The board is activated before the trigger so that its animator is running when the
		// trigger is set.
		blackoutAnimator.gameObject.SetActive (true);
		blackoutAnimator.SetTrigger ("BlackoutTrigger");

	}

	/// <summary>
	/// Triggers the glitch death sequence.	
	/// </summary>
	public void TriggerGlitchDeath(){
		//if no webcams detected, just trigger the regular glitch death
        if (m_webcamDevices == null)
        {
			cameraHolderAnimator.SetTrigger ("GlitchDeath");
        }
        else if (m_webcamDevices.Length > 0)
		{
			// With a webcam, the glitch plays now and GlitchDeath fires later from the coroutine,
			// about 11 s on (4 s + 7 s).
			TriggerGlitch ();
			StartCoroutine (WebCamCoroutine ());
		}
		else 
		{
			cameraHolderAnimator.SetTrigger ("GlitchDeath");
		}
	}
         
	/// <summary>
	/// Shows the webcam feed, then triggers the glitch death.
	/// </summary>
	/// <returns>The webcam coroutine.</returns>
	private IEnumerator WebCamCoroutine(){
            
		// The glitch plays alone for 4 seconds before the feed appears.
		yield return new WaitForSeconds (4f);
		m_webcamImage.gameObject.SetActive (true);
         
		//set up the webcam plugin, reusing the feed that an earlier glitch death opened.
		WebCamTexture webcamTexture = m_webcamImage.texture as WebCamTexture;
		if (webcamTexture == null)
			webcamTexture = new WebCamTexture();
		m_webcamImage.texture = webcamTexture;
		m_webcamImage.material.mainTexture = webcamTexture;
		webcamTexture.Play ();

		//wait for 7 seconds (flash duration)
		yield return  new WaitForSeconds (7f);

		//Trigger Glitch on Cam
		cameraHolderAnimator.SetTrigger ("GlitchDeath");
	}

	private void Update()
	{
	}
        
}
