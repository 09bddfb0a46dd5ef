using UnityEngine;

public class PointSystem : MonoBehaviour {

	/// <summary>
	/// Starts at 15, but ResetPoints sets it to zero, not back to 15.
	/// </summary>
	public float Points = 15;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void AddPoints(float points)
	{
		Points += points;
		Debug.Log(Points);
	}

	public void ResetPoints()
	{
		Points = 0;
	}
}
