/*
 * Enables the Animator on every listed model, which starts their animations.
 */
using UnityEngine;

public class MenuAction : MonoBehaviour {
	
	public GameObject[] models;
	
	public void LetsRock()
	{
		for(int i = 0 ; i < models.Length ; i++)
		{
			models[i].GetComponent<Animator>().enabled = true;
		}
	}
}
