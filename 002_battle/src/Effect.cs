/*
 * Spawns a particle effect prefab under a parent transform, makes its renderers draw above the
 * enclosing canvas, and works out when it should end. The constructor sets an end time from the
 * longest non-looping particle system. The owner must call FrameProcess each frame, and
 * FrameProcess calls End once Time.time reaches that time. End destroys the instance, does nothing
 * on later calls, and sets the flag that IsCompleted reports.
 */
using UnityEngine;

public class Effect
{
    protected Transform mEffect;
    protected bool mIsCompleted;
    private float mEndTime;

    public Effect(GameObject effectPrefab, Transform parent)
    {
        // With no prefab, mEffect stays null and mEndTime stays zero, so the first FrameProcess
        // call ends the effect at once.
        if (null == effectPrefab)
        {
            Debugger.LogError("特效预制体不存在");
            return;
        }

        var effectGo = UnityEngine.Object.Instantiate<GameObject>(effectPrefab);
        mEffect = effectGo.transform;
        mEffect.SetParent(parent);
        mEffect.localScale = Vector3.one;
        mEffect.localPosition = Vector2.zero;

        var particleSystems = mEffect.GetComponentsInChildren<ParticleSystem>();
        SetEffectSortingOrder(particleSystems);

        // The end time is measured from construction. If no particle system qualifies, the
        // duration is zero and the effect ends on the next FrameProcess.
        mEndTime = Time.time + GetEffectDuration(particleSystems);
    }

    public bool IsCompleted
    {
        get { return mIsCompleted; }
    }

    private void SetEffectSortingOrder(ParticleSystem[] effects)
    {
        // GetComponentInParent also checks the effect's own object. With no canvas above it,
        // sorting orders stay as the prefab set them.
        var canvas = mEffect.GetComponentInParent<Canvas>();
        if (null == canvas)
        {
            return;
        }

        for (var i = 0; i < effects.Length; ++i)
        {
            if (!effects[i].emission.enabled)
            {
                continue;
            }
            var renderer = effects[i].GetComponent<Renderer>();
            if (null != renderer && renderer.enabled)
            {
                // One above the canvas order, so these particles render over that canvas's UI.
                renderer.sortingOrder = canvas.sortingOrder + 1;
            }
        }
    }

    private float GetEffectDuration(ParticleSystem[] effects)
    {
        float effectDuration = 0;
        for (var i = 0; i < effects.Length; ++i)
        {
            if (!effects[i].emission.enabled)
            {
                Debugger.LogError("发现无法播放的特效：" + effects[i].name);
                continue;
            }
            if (effects[i].main.loop)
            {
                Debugger.LogError("发现循环特效：" + effects[i].name);
                continue;
            }
            // Takes the longer of system duration and start lifetime: duration 1 with lifetime 2.5
            // gives 2.5. A second system with duration 3 and lifetime 0.5 gives 3, and the largest
            // value across systems wins.
            var duration = Mathf.Max(effects[i].main.duration, effects[i].main.startLifetimeMultiplier);
            if (duration > effectDuration)
            {
                effectDuration = duration;
            }
        }
        return effectDuration;
    }

    public void End()
    {
        if (mIsCompleted)
        {
            return;
        }
        // The flag is set before destroying, so repeated calls return early.
        mIsCompleted = true;

        if (null != mEffect)
        {
            GameObject.Destroy(mEffect.gameObject);
            mEffect = null;
        }
    }

    public void FrameProcess()
    {
        if (mIsCompleted)
        {
            return;
        }

        if (Time.time >= mEndTime)
        {
            End();
        }
    }
}
