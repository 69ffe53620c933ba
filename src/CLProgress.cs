using UnityEngine;

public class CLProgress : MonoBehaviour {

	/// <summary>
	/// Saves the next level to play, the one after the zero-based level just finished.
	/// </summary>
	public void updateLevel(string key, int level)
	{
		PlayerPrefs.SetInt(key, level + 1);
	}
}
