/*
 * Loads the named scene additively in the background, then hides the loading object when it
 * finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class loadingscene : MonoBehaviour {

    public GameObject loadobj;
    public string levelName = "Enter Scene Name";

    IEnumerator Start()
    {
        //start an additive load.
        AsyncOperation async = Application.LoadLevelAdditiveAsync(levelName);
        //wait until load is complete.
        yield return async;
        Debug.Log("Loading complete");
        // loadobj must be assigned in the inspector.
        loadobj.SetActive(false);
    }
    void Update()
    {
    }
}
