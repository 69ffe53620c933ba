using UnityEngine;

public class CamLookAt : MonoBehaviour
{
    public Transform currentTarget;


    void Update()
    {
        if (currentTarget)
        {
            transform.LookAt(currentTarget.position);
        }
    }

    // Sets a new target for the camera to look at
    public void SetTarget(Transform target)
    {
        // Re-enabling lets Update resume tracking if the component was turned off.
        enabled = true;
        currentTarget = target;
    }
}
