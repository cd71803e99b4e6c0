// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenRotation): from/to over a
// duration in real time, played forward or in reverse.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public float factor;
    int direction = 1;

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }
    void Play(int way)
    {
        direction = way;
        enabled = true;
    }
    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0 : 1;
        Apply(factor);
    }

    void Update()
    {
        // Steps linearly and plays once; NGUI's tweener also shapes factor with its animation
        // curve and can loop or ping-pong.
        factor = Mathf.Clamp(factor + direction * Time.unscaledDeltaTime / duration, 0, 1);
        Apply(factor);
        if (factor == (direction > 0 ? 1 : 0)) enabled = false;
    }

    protected abstract void Apply(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}
