// Stand-in for the NGUI interface library: UILocalize, a label's fixed caption shown in the current language.
using System.Collections.Generic;
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	internal static List<UILocalize> list = new List<UILocalize>();

	public string key;
	bool mStarted;

	void OnEnable() { list.Add(this); if (mStarted) OnLocalize(); }
	void OnDisable() { list.Remove(this); }
	void Start() { mStarted = true; OnLocalize(); }

	internal void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
	}
}
