using UnityEngine;
using DG.Tweening;

/// <summary>
/// A UI piece that scales in and out; the static calls reach every active UITween whose object
/// has the given name.
/// </summary>
public class UITween : MonoBehaviour {
    public static void ShowTween(string name)
    {
        ScaleTo(name, Vector3.one);
    }
    public static void HideTween(string name)
    {
        ScaleTo(name, Vector3.zero);
    }
    static void ScaleTo(string name, Vector3 scale)
    {
        foreach (UITween tween in Named(name))
        {
            tween.transform.DOScale(scale, 0.3f);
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
