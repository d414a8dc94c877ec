/*
 * Loops its own material color through half-intensity red, green and yellow, 0.3 s each,
 * restarting forever.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour {
    Material mat;
	void Start () {
       mat=  GetComponent<Renderer>().material;
       Sequence sequence = DOTween.Sequence();
       sequence.Append(  mat.DOColor(Color.red * 0.5f, 0.3f));
       sequence.Append(mat.DOColor(Color.green *0.5f, 0.3f));
       sequence.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
       sequence.SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
	}
}
