using UnityEngine;
using DG.Tweening;

/// <summary>
/// The level camera: follows target from one of its named views, each an offset behind and above
/// the target.
/// </summary>
public class SmoothFollow : MonoBehaviour {
    [System.Serializable]
    public class View
    {
        public string name;
        public float distance;
        public float height;
    }
    public Transform target;
    public View[] views;
    public View view;
    public SpriteRenderer fade;
    public float damping = 5;
    public void ChangeCameraByName(string name)
    {
        view = System.Array.Find(views, v => v.name == name);
    }
    /// <summary>
    /// Fades the black sprite in, switches the view, and fades it out again after holdTime.
    /// </summary>
    public void ChangeCameraByNameWithFade(string name, float fadeTime, float holdTime)
    {
        FadeTo(1, fadeTime).OnComplete(delegate()
        {
            ChangeCameraByName(name);
            DOVirtual.DelayedCall(holdTime, delegate()
            {
                FadeTo(0, fadeTime);
            });
        });
    }
    Tween FadeTo(float alpha, float time)
    {
        return DOTween.To(() => fade.color, c => fade.color = c, new Color(0, 0, 0, alpha), time);
    }
    void LateUpdate()
    {
        if (target == null || view == null)
        {
            return;
        }
        Vector3 wanted = target.position - target.forward * view.distance + Vector3.up * view.height;
        transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
        transform.LookAt(target);
    }
}
