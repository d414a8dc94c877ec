using UnityEngine;
using DG.Tweening;

/// <summary>
/// A UI piece that scales in and out; the static calls reach every active UITween whose object
/// has the given name.
/// </summary>
public class UITween : MonoBehaviour {
    public static void ShowTween(string name)
    {
        foreach (UITween tween in Named(name))
        {
            tween.transform.DOScale(Vector3.one, 0.3f);
        }
    }
    public static void HideTween(string name)
    {
        foreach (UITween tween in Named(name))
        {
            tween.transform.DOScale(Vector3.zero, 0.3f);
        }
    }
    public static void SetTweenHide(string name)
    {
        foreach (UITween tween in Named(name))
        {
            tween.transform.localScale = Vector3.zero;
        }
    }
    static UITween[] Named(string name)
    {
        return System.Array.FindAll(FindObjectsOfType<UITween>(), t => t.name == name);
    }
}
