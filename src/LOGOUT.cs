using UnityEngine;
using UnityEngine.SceneManagement;

public class LOGOUT : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Returns to the OS scene, which must be listed in the build settings.
	/// </summary>
	public void LogOut()
	{
		SceneManager.LoadScene("OS");
	}
}
