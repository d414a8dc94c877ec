/*
 * Holds the waypoint transforms that passengers walk between at a stop.
 */
using UnityEngine;

public class BusRoadInfo : MonoBehaviour {
    public Transform[] list;
	void Start () {
	
	}
}
