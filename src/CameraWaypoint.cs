/*
 * Moves this object through the children of one chosen waypoint Transform, in child order and at a
 * fixed speed. Nothing happens until StartMoveOnWayPoint picks the path and sets the first target.
 * After that, Update steps toward the current child, and CheckNextTarget advances to the next one.
 * At the last child the object either loops back to the first or disables itself.
 */
using UnityEngine;

public class CameraWaypoint : MonoBehaviour
{
    public Transform[] camWaypoint;
    public float speed = 5f;
    public bool loop;
    private int wayPointNumber;

    public Transform constantLookAtPoint;

    private Transform currentTarget;
    private int counter;
    private int maxCount;


	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(currentTarget)
        {
            // A target within 1 unit counts as reached. On that frame the object does not move; it
            // only switches to the next target.
            if(Vector3.Distance(transform.position, currentTarget.position) < 1.0f)
            {
                CheckNextTarget();
            }
            else
            {
                if(constantLookAtPoint)
                {
                    transform.LookAt(constantLookAtPoint.position);
                }
                // MoveTowards never overshoots the target. For example, speed 5 over a 0.02 s
                // frame moves at most 0.1 units.
                transform.position = Vector3.MoveTowards(transform.position, currentTarget.position, speed * Time.deltaTime);
            }
        }
	}

    public void StartMoveOnWayPoint(int wayPointNumber)
    {
        this.wayPointNumber = wayPointNumber;
        counter = 0;
        enabled = true;
        // Movement starts at the first child, and maxCount records how many children the path has.
        currentTarget = camWaypoint[wayPointNumber].transform.GetChild(0);
        maxCount = camWaypoint[wayPointNumber].transform.childCount;
    }

    void CheckNextTarget()
    {
        // maxCount - 1 is the last child index. With 4 children, the end is reached once counter
        // is 3 and that child has been reached.
        if(counter >= maxCount - 1)
        {
            if (loop)
            {
                counter = 0;
                currentTarget = camWaypoint[wayPointNumber].transform.GetChild(counter);
            }
            else
            {
                if (constantLookAtPoint)
                {
                    transform.LookAt(constantLookAtPoint.position);
                }
                // Disabling the component stops Update, so the object stays at the last waypoint
                // until StartMoveOnWayPoint is called again.
                enabled = false;
            }
        }
        else
        {
            counter++;
            currentTarget = camWaypoint[wayPointNumber].transform.GetChild(counter);
        }
    }
}
