/*
 * On Start, picks the playerModels entry at index gameplay.count, gives it to the player's
 * DancerController and activates it. GetCurrentModel returns that same entry.
 */
using UnityEngine;

namespace DancingEngine
{
    public class ActivePlayers : MonoBehaviour
    {
        public GameObject player;
        public GameObject[] playerModels;

        // Use this for initialization
        void Start()
        {
            ActivatePlayerModel();
        }

        void ActivatePlayerModel()
        {
            // The model is passed to SetModel before it is activated.
            player.GetComponent<DancerController>().SetModel(playerModels[gameplay.count]);
            playerModels[gameplay.count].SetActive(true);
        }

        public GameObject GetCurrentModel()
        {
            return playerModels[gameplay.count];
        }
    }
}
