// Stand-in for the iTween plug-in: MoveTo and RotateTo tween a GameObject's world position or
// rotation over the time given (linear), as a component on the target that removes itself when done.
// A new tween of the same kind on the same target replaces the running one.
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool rotate;
    float duration, elapsed;
    Vector3 fromPosition, toPosition;
    Quaternion fromRotation, toRotation;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = Begin(target, false, time);
        tween.fromPosition = target.transform.position;
        tween.toPosition = position;
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        iTween tween = Begin(target, true, time);
        tween.fromRotation = target.transform.rotation;
        tween.toRotation = Quaternion.Euler(rotation);
    }

    static iTween Begin(GameObject target, bool rotate, float time)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.rotate == rotate) { running.enabled = false; Destroy(running); }
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.duration = time;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        if (rotate) transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);
        else transform.position = Vector3.Lerp(fromPosition, toPosition, t);
        if (t >= 1) { enabled = false; Destroy(this); }
    }
}
