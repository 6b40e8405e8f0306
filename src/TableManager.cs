/*
 * Loads a table on the first GetItem or GetAllItem call and keeps both the row array, in file
 * order, and a lookup by the subclass's Key. A missing asset logs an error once and leaves an
 * empty table, so lookups return null. Rows that share a key all stay in the array, but the later
 * one wins in the lookup.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// 表格管理器: 首次使用时读取 Resources/Table/表名.bytes (zlib 压缩的 protobuf 列表), 按 Key 索引
/// </summary>
public abstract class TableManager<TItem, TManager> : Singleton<TManager>
	where TItem : class
	where TManager : class, new()
{
	private TItem[] mItems;
	private Dictionary<long, TItem> mItemDict;

	public abstract long Key(TItem item);

	public TItem GetItem(long key)
	{
		Load();

		TItem item;
		mItemDict.TryGetValue(key, out item);
		return item;
	}

	public TItem[] GetAllItem()
	{
		Load();
		return mItems;
	}

	private void Load()
	{
		if (mItems != null)
			return;

		string name = typeof(TItem).Name;
		mItems = new TItem[0];
		mItemDict = new Dictionary<long, TItem>();

		TextAsset asset = Resources.Load<TextAsset>("Table/" + name);
		if (asset == null)
		{
			Debug.LogErrorFormat("TableManager: 找不到表格[{0}]", name);
			return;
		}

		using (MemoryStream stream = new MemoryStream(Zlib.DeCompress(asset.bytes)))
		{
			mItems = Serializer.Deserialize<List<TItem>>(stream).ToArray();
		}

		foreach (TItem item in mItems)
			mItemDict[Key(item)] = item;
	}
}
