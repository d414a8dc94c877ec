using UnityEngine;

/// <summary>
/// The stretcher in the bus, played when parking is complete.
/// </summary>
public class DanJiaCtrl : MonoBehaviour {
    public void PlayDan()
    {
        GetComponent<Animator>().Play("Dan");
    }
}
