/*
 * Runs the credits: a coroutine shows each string of a fixed array in turn with the glitch sound
 * and camera glitch trigger, then loads the OS scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CreditsManage : MonoBehaviour {

	[SerializeField] 
	private Text creditsText;

	[SerializeField] 
	private Animator mainCameraAnimator;

	private AudioSource audioSource;
	[SerializeField] 
	private AudioClip m_glitchSFX;

	private string[] m_creditsStrings = new string[] { "studio.example","Alex \"The Lead\" Morgan","Jamie Lee \"Pixel\" Reyes","Robin \"Sketch\" Harper","Sam \"Beat\" Carter","Taylor \"Tune\" Brooks","SSBsb3ZlIG91ciBnYW1l","Global Game Jam 2018","Thanks for playing"};

	// Use this for initialization
	void Start () {
		// Must be set before StartCoroutine, whose first PlayOneShot runs inside that call.
		audioSource = GetComponent<AudioSource> ();
		StartCoroutine (creditsCoroutine());
	}

	/// <summary>
	/// Credits Coroutine.
	/// </summary>
	/// <returns>The coroutine.</returns>
	private IEnumerator creditsCoroutine(){
		// Each entry stays 4 seconds, so the nine entries plus the final 2-second pause load OS
		// about 38 seconds after Start.
		for (int i = 0; i < m_creditsStrings.Length; ++i) {
			audioSource.PlayOneShot (m_glitchSFX);
			mainCameraAnimator.SetTrigger ("GlitchTrigger");
			creditsText.text = m_creditsStrings[i];
			yield return new WaitForSeconds (4f);
		}
		yield return  new WaitForSeconds (2f);
		SceneManager.LoadScene ("OS");
		yield return null;
	}

}
