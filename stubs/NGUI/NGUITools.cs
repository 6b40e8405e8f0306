// Stand-in for the NGUI interface library: NGUITools, NGUIMath and Localization.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Transform) obj = ((Transform)obj).gameObject;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			for (int i = 0; i < 4; i++)
			{
				// Corners are taken around each widget's own position, so its pivot is ignored
				// here; NGUI measures the widget's real corners, which follow its pivot.
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f * w.width : 0.5f * w.width, (i & 2) == 0 ? -0.5f * w.height : 0.5f * w.height, 0f);
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any) { min = max = p; any = true; continue; }
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}

public static class Localization
{
	static Dictionary<string, string[]> mDict;
	static string[] mLanguages;
	static string mLanguage;

	public static string language
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage)) mLanguage = PlayerPrefs.GetString("Language", "English");
			return mLanguage;
		}
		set
		{
			mLanguage = value;
			foreach (UILocalize loc in UILocalize.list.ToArray()) loc.OnLocalize();
		}
	}

	public static string Get(string key)
	{
		if (key == null || !Load()) return key;
		int index = System.Array.IndexOf(mLanguages, language);
		string[] row;
		if (index > 0 && mDict.TryGetValue(key, out row) && index < row.Length && !string.IsNullOrEmpty(row[index])) return row[index];
		return key;
	}

	static bool Load()
	{
		if (mDict != null) return true;
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return false;
		mDict = new Dictionary<string, string[]>();
		List<string[]> rows = ReadCSV(asset.text.TrimStart('\uFEFF'));
		mLanguages = rows.Count > 0 ? rows[0] : new string[0];
		for (int i = 1; i < rows.Count; i++)
			if (rows[i].Length > 0 && rows[i][0].Length > 0) mDict[rows[i][0]] = rows[i];
		return true;
	}

	static List<string[]> ReadCSV(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> fields = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= text.Length; i++)
		{
			char c = i < text.Length ? text[i] : '\n';
			if (quoted)
			{
				if (c != '"') sb.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { sb.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { fields.Add(sb.ToString()); sb.Length = 0; }
			else if (c == '\n')
			{
				fields.Add(sb.ToString()); sb.Length = 0;
				if (fields.Count > 1 || fields[0].Length > 0) rows.Add(fields.ToArray());
				fields.Clear();
			}
			else if (c != '\r') sb.Append(c);
		}
		return rows;
	}
}
