using UnityEngine;

public class PointSystem : MonoBehaviour {

	/// <summary>
	/// Starts at 0, so the tutorial's practice reply alone decides its total; ResetPoints sets it
	/// back to zero before the first mail.
	/// </summary>
	public float Points = 0;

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
