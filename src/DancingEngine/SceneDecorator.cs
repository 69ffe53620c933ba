/*
 * Points the player and rival spotlights at the scene's spot points. GameManager calls
 * SetSpotLights during its first countdown, after Start here has cached the ActivePlayers and
 * GameManager components from the same object. The first two objects tagged SpotPoint become the
 * CamLookAt targets of the player and rival lights.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DancingEngine
{
	public class SceneDecorator : MonoBehaviour
	{
		
		public GameObject playerSpotLight;
		public GameObject rivalSpotLight;
		 
		private GameObject currentPlayerModel;
		private GameObject currentRivalModel;
		private GameObject playerSpotPoint;
		private GameObject rivalSpotPoint;

		private List<GameObject> bodyModels;
		private ActivePlayers activePlayerInstance;
		private GameManager gameManager;

		// Use this for initialization
		void Start ()
		{
			activePlayerInstance = GetComponent<ActivePlayers>();
			gameManager = GetComponent<GameManager>();
			bodyModels = new List<GameObject>();

		}
		
		
		public void SetSpotLights(int levelNum)
		{
			currentPlayerModel = activePlayerInstance.GetCurrentModel();
			currentRivalModel = gameManager.GetLevelInstance().rival[0].GetComponent<DancerController>().mainModel.gameObject;
			
			// A UnityException, raised when the SpotPoint tag is not defined, is caught and
			// ignored, so the lights keep their previous targets.
			try
			{
				GameObject[] spotPoints = GameObject.FindGameObjectsWithTag("SpotPoint");
				
				if(spotPoints[0] && spotPoints[1])
				{
					playerSpotLight.GetComponent<CamLookAt>().SetTarget(spotPoints[0].transform);
					rivalSpotLight.GetComponent<CamLookAt>().SetTarget(spotPoints[1].transform);
				}
			}
			catch(UnityException e)
			{
				
			}
		}
	}
}
