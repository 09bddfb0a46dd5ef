using UnityEngine;
using UnityEngine.SceneManagement;

public class OSManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}


	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Scene names here must match scenes in the build settings.
	/// </summary>
	public void Login()
	{
		SceneManager.LoadScene("Messaging");
	}

	public void Credits(){
		SceneManager.LoadScene ("Credits");
	}
}
