// Stand-in for the car physics asset's controller: only whether the player may drive.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
}
