/*
 * Pulses a lens flare's color toward red and back every 0.3 seconds, forever.
 */
using UnityEngine;
using DG.Tweening;




public class AlarmLamp : MonoBehaviour {
    public LensFlare light;
	void Start () {
        DOTween.To(() => light.color, x => light.color = x, Color.red, 0.3f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
	}
	
}
