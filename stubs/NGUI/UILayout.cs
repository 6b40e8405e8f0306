// Stand-in for the NGUI interface library: layout and motion (UIGrid, UITweener, UIPlayTween, UICenterOnChild, SpringPanel).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	void Start() { Reposition(); }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float value;
	public int direction = 1;

	public void Play(bool forward) { direction = forward ? 1 : -1; enabled = true; }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void ResetToBeginning() { value = direction > 0 ? 0f : 1f; }

	void Update()
	{
		value = Mathf.Clamp01(value + direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f));
		if (value == (direction > 0 ? 1f : 0f)) enabled = false;
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		foreach (UITweener tw in go.GetComponents<UITweener>()) tw.Play(forward);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	public void CenterOn(Transform target)
	{
		if (target == null) return;
		// This only records the object and calls onCenter; NGUI's UICenterOnChild also scrolls the
		// view to centre the child.
		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		// The panel jumps to the target at once; NGUI's SpringPanel glides there over several
		// frames at the given strength.
		go.transform.localPosition = pos;
		return sp;
	}
}
