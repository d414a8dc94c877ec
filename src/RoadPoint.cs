using UnityEngine;

/// <summary>
/// One point of an AI car's road; next is null at the end.
/// </summary>
public class RoadPoint : MonoBehaviour {
    public RoadPoint next;
}
