// Stand-in for the iTween animation library: value tweens (Hash, ValueTo, EaseType) with Action<object> callbacks.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
		easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo,
		easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce, easeInBounce,
		easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, elastic, easeInElastic, easeOutElastic,
		easeInOutElastic, punch
	}

	float mFrom, mTo, mTime, mDelay, mElapsed;
	EaseType mEase;
	bool mIgnoreTimeScale;
	Action<object> mOnUpdate, mOnComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mFrom = ToFloat(args["from"], 0f);
		tween.mTo = ToFloat(args["to"], 0f);
		tween.mTime = ToFloat(args["time"], 1f);
		tween.mDelay = ToFloat(args["delay"], 0f);
		tween.mEase = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.mIgnoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		tween.mOnUpdate = args["onupdate"] as Action<object>;
		tween.mOnComplete = args["oncomplete"] as Action<object>;
	}

	static float ToFloat(object o, float fallback)
	{
		return o == null ? fallback : Convert.ToSingle(o);
	}

	void Update()
	{
		float dt = mIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (mDelay > 0f)
		{
			mDelay -= dt;
			if (mDelay > 0f) return;
			dt = -mDelay;
		}
		mElapsed += dt;
		float p = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		// Only easeOutQuad is applied here; every other ease type, including the default
		// easeOutExpo, runs linearly, unlike iTween, which applies each named curve.
		float e = mEase == EaseType.easeOutQuad ? -p * (p - 2f) : p;
		if (mOnUpdate != null) mOnUpdate(p < 1f ? mFrom + (mTo - mFrom) * e : mTo);
		if (p < 1f) return;
		Destroy(this);
		if (mOnComplete != null) mOnComplete(null);
	}
}
