/*
 * Writes a fixed five-line text file named FromDoris.txt to the user's desktop, echoes it line by
 * line to the console, then quits the application; ShutOff runs the two steps in that order.
 */
using System;
using System.IO;
using UnityEngine;

public class BlackoutScripy : MonoBehaviour {

	/// <summary>
	/// Shut off.
	/// </summary>
	public void ShutOff(){
		GenerateDorisMessage ();
		Application.Quit();
	}

	/// <summary>
	/// Generates Doris' Message
	/// </summary>
	private void GenerateDorisMessage(){
		string desktopFolder = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Desktop);
		string path = Path.Combine (desktopFolder, "FromDoris.txt");
		try
		{
			// Any existing file is removed first, and any I/O error is caught and printed, so
			// ShutOff still reaches Quit.
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			// Create a file to write to.
			using (StreamWriter sw = File.CreateText(path)) 
			{
				sw.WriteLine ("===CONFIDENTIAL===");
				sw.WriteLine ("CH.A.S.E. has been terminated due to failing the standards and qualities of the artificial construct protocols.");
				sw.WriteLine ("This is a highly classified scenario.");
				sw.WriteLine ("Those who breach confidentiality will be dealt with severely.");
				sw.WriteLine ("We are watching you.");
			}

			// Open the file to read from.
			using (StreamReader sr = File.OpenText (path)) {
				string s = "";
				// ReadLine returns null at end of file, which ends the loop.
				while ((s = sr.ReadLine ()) != null) {
					Console.WriteLine (s);
				}
			}
		}
		catch (Exception e)
		{
			Console.WriteLine (e.ToString ());
		}
	}
}
