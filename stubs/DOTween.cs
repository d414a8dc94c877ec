// Stand-in for DOTween (DG.Tweening), the tweening library: tweens interpolate on unscaled time, take
// their start value when they first run, and are driven each frame by a DontDestroyOnLoad component.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public enum Ease { OutQuad, Linear, InOutSine }
public enum LoopType { Restart, Yoyo }
public delegate void TweenCallback();

public class Tween
{
    internal Action begin;
    internal Action<float> set;
    internal float duration, elapsed;
    internal int loops = 1;
    internal LoopType loopType;
    internal Ease ease;
    internal bool started, relative;
    internal object id;
    internal TweenCallback complete;

    public Tween SetEase(Ease e) => Set(() => ease = e);
    public Tween SetLoops(int count, LoopType type) => Set(() => { loops = count; loopType = type; });
    public Tween SetId(object tweenId) => Set(() => id = tweenId);
    public Tween SetRelative() => Set(() => relative = true);
    public Tween OnComplete(TweenCallback action) => Set(() => complete = action);

    Tween Set(Action change)
    {
        change();
        return this;
    }
    internal void Begin()
    {
        if (started) return;
        started = true;
        begin?.Invoke();
    }
    internal void Apply(float t) =>
        set?.Invoke(ease == Ease.Linear ? t : ease == Ease.InOutSine ? (1 - (float)Math.Cos(Math.PI * t)) / 2 : t * (2 - t));
    // Moves the tween on by dt; true once its last loop has ended (-1 loops never ends).
    internal bool Run(float dt)
    {
        Begin();
        elapsed += dt;
        int loop = (int)(elapsed / duration);
        bool over = loops >= 0 && loop >= loops;
        float t = over ? 1 : elapsed / duration - loop;
        if (loopType == LoopType.Yoyo && (over ? loops % 2 == 0 : loop % 2 == 1)) t = 1 - t;
        Apply(t);
        if (over) complete?.Invoke();
        return over;
    }
}

public class Sequence : Tween
{
    List<Tween> items = new();
    public Sequence()
    {
        set = p =>
        {
            float at = p * duration;
            foreach (Tween item in items)
            {
                item.Begin();
                item.Apply(Math.Min(at / item.duration, 1));
                at -= item.duration;
                if (at <= 0) break;
            }
        };
    }
    public Sequence Append(Tween t)
    {
        DOTween.tweens.Remove(t);
        items.Add(t);
        duration += t.duration;
        return this;
    }
}

public static class DOTween
{
    internal static List<Tween> tweens = new();
    static GameObject driver;

    internal static Tween Add(Tween t)
    {
        if (driver == null)
        {
            driver = new GameObject("[DOTween]");
            driver.AddComponent<DOTweenDriver>();
            UnityEngine.Object.DontDestroyOnLoad(driver);
        }
        tweens.Add(t);
        return t;
    }
    internal static Tween Make<T>(Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add = null)
    {
        Tween tween = new Tween { duration = duration };
        T from = default(T), to = end;
        tween.begin = () =>
        {
            from = get();
            // Only DOMoveY passes add, so in this stub SetRelative on a tween from To, DOColor,
            // DOMove or DOScale fails when that tween first runs, while DOTween makes each of them
            // relative.
            if (tween.relative) to = add(from, end);
        };
        tween.set = p => set(lerp(from, to, p));
        return Add(tween);
    }
    public static Tween To(Func<Color> getter, Action<Color> setter, Color endValue, float duration) =>
        Make(getter, setter, endValue, duration, Color.Lerp);
    public static Sequence Sequence() => (Sequence)Add(new Sequence());
    /// <summary>
    /// Only ids are matched here, while DOTween.Kill also kills the tweens whose target is the
    /// given object.
    /// </summary>
    public static void Kill(object id) => tweens.RemoveAll(t => Equals(t.id, id));
    // For the host: drops every tween, as a fresh start of the game would.
    public static void KillAll() => tweens.Clear();
}

public static class DOVirtual
{
    public static Tween DelayedCall(float delay, TweenCallback callback) =>
        DOTween.Add(new Tween { duration = delay, complete = callback });
}

public static class ShortcutExtensions
{
    public static Tween DOColor(this Material target, Color endValue, float duration) =>
        DOTween.Make(() => target.color, c => target.color = c, endValue, duration, Color.Lerp);
    public static Tween DOMove(this Transform target, Vector3 endValue, float duration) =>
        DOTween.Make(() => target.position, v => target.position = v, endValue, duration, Vector3.Lerp);
    public static Tween DOMoveY(this Transform target, float endValue, float duration) =>
        DOTween.Make(() => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z),
            endValue, duration, Mathf.Lerp, (a, b) => a + b);
    public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
        DOTween.Make(() => target.localScale, v => target.localScale = v, endValue, duration, Vector3.Lerp);
}

class DOTweenDriver : MonoBehaviour
{
    void Update()
    {
        foreach (Tween t in DOTween.tweens.ToArray())
        {
            if (DOTween.tweens.Contains(t) && t.Run(Time.unscaledDeltaTime)) DOTween.tweens.Remove(t);
        }
    }
}
