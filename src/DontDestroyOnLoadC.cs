/*
 * Keeps its whole GameObject alive across scene loads once Start runs.
 */
using UnityEngine;

public class DontDestroyOnLoadC : MonoBehaviour
{
    void Start ()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
}
