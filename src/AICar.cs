/*
 * Drives an AI vehicle along linked road points. Each frame it turns toward the current point on
 * the Y axis only, and it moves on to the next point once it is within 3 units.
 */
using UnityEngine;

public class AICar : MonoBehaviour {
    public RoadPoint point;
    Vector3 oldRotation;
    Vector3 saveangle;
    void Start()
    {
    }
	void Update () {
        if (point == null)
        {
            return;
        }
        // LookAt only measures the target heading. Restoring the old rotation lets RotateTowards
        // limit turning to 100 degrees per second.
        oldRotation = transform.eulerAngles;
        transform.LookAt(point.transform );
        saveangle = transform.eulerAngles;
        transform.eulerAngles = oldRotation;

        saveangle.x = 0;
        saveangle.z = 0;
        transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.Euler( saveangle) ,100 * Time.deltaTime);
        if (Vector3.Distance(transform.position, point.transform.position) < 3)
        {
            point = point.next;
        }
	}
    void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * 10;
        GetComponent<Rigidbody>().AddForce(-transform.up * 10000);
    }
}
