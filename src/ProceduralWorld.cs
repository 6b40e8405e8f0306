/*
 * Keeps a square of tiles around the local player, or around the origin when there is none. Update
 * turns the position into a tile coordinate and does work only when that coordinate changes. It
 * despawns tiles outside Radius, fills the missing cells ring by ring from the centre, and then
 * reports the coordinate to the current GameLevel. SpawnTile picks a prefab whose edge types best
 * match the tiles already placed on its four sides and spawns it through the shared prefab pool.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 无限地图：Resources/Tiles下的地块按网格铺在玩家周围(Radius格以内)，相邻地块的边类型相同
/// (本块Top=上块Bottom，本块Right=右块Left)，远了就回收。地块(x,y)的中心在(x*TileSize, 0, y*TileSize)。
/// </summary>
public class ProceduralWorld : MonoBehaviour
{
    public class ProceduralTile
    {
        public GameObject prefab;   //出生的地块
        public Int2 xz;
    }

    public static ProceduralWorld Instance { get; private set; }

    public float TileSize = 100f;
    public int Radius = 1;

    private GameObject[] mPrefabs;
    private ProceduralTilesInfo[] mInfos;
    private Dictionary<Int2, ProceduralTile> mTiles = new Dictionary<Int2, ProceduralTile>();
    private Int2 mCurrentXZ;
    private bool mStarted;

    public Int2 CurrentXZ
    {
        get { return mCurrentXZ; }
    }

    public ProceduralTilesInfo CurrentTilesInfo
    {
        get
        {
            // Null when the player's cell has no tile, for example when no tile prefabs were
            // found.
            ProceduralTile tile = TilesExise(mCurrentXZ);
            return tile != null && tile.prefab != null ? tile.prefab.GetComponent<ProceduralTilesInfo>() : null;
        }
    }

    public ProceduralTile TilesExise(Int2 xz)
    {
        ProceduralTile tile;
        mTiles.TryGetValue(xz, out tile);
        return tile;
    }

    private void Awake()
    {
        Instance = this;
        mPrefabs = Resources.LoadAll<GameObject>("Tiles");
        mInfos = new ProceduralTilesInfo[mPrefabs.Length];
        for (int i = 0; i < mPrefabs.Length; i++)
            mInfos[i] = mPrefabs[i].GetComponent<ProceduralTilesInfo>();
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    private void Update()
    {
        // 没有玩家时以原点为中心
        Vector3 pos = Vector3.zero;
        LocalPlayer player = Singleton<UnitManager>.Instance.LocalPlayer;
        if (player != null && player.UnitInfo != null)
            pos = player.Transform.position;

        // Rounds to the nearest tile centre: with TileSize 100, x = 149 gives 1, x = 150 gives 2
        // and x = -51 gives -1.
        Int2 xz = new Int2((int)System.Math.Floor(pos.x / TileSize + 0.5f), (int)System.Math.Floor(pos.z / TileSize + 0.5f));
        // mStarted makes the first frame build the tiles even though the default coordinate is
        // also (0, 0).
        if (mStarted && xz.x == mCurrentXZ.x && xz.y == mCurrentXZ.y)
            return;

        mStarted = true;
        mCurrentXZ = xz;

        // 先回收远的
        List<Int2> far = new List<Int2>();
        foreach (Int2 key in mTiles.Keys)
        {
            // A tile is far when either axis differs by more than Radius, which keeps a square of
            // (2 * Radius + 1) squared tiles, 9 for Radius 1.
            if (System.Math.Abs(key.x - xz.x) > Radius || System.Math.Abs(key.y - xz.y) > Radius)
                far.Add(key);
        }
        // Keys are collected first because the dictionary cannot be changed while it is being
        // enumerated.
        foreach (Int2 key in far)
        {
            if (mTiles[key].prefab != null)
                PoolPrefabHelper.DespawnPrefab(mTiles[key].prefab.transform);
            mTiles.Remove(key);
        }

        // 再由近到远补上缺的
        for (int r = 0; r <= Radius; r++)
        {
            for (int dx = -r; dx <= r; dx++)
            {
                for (int dy = -r; dy <= r; dy++)
                {
                    // Keeps only cells exactly r steps away on the larger axis, so the centre is
                    // placed first and each ring can match edges against the ring inside it.
                    if (System.Math.Max(System.Math.Abs(dx), System.Math.Abs(dy)) != r)
                        continue;
                    Int2 key = new Int2(xz.x + dx, xz.y + dy);
                    if (!mTiles.ContainsKey(key))
                        SpawnTile(key);
                }
            }
        }

        if (GameLevel.Instance != null)
        {
            GameLevel.Instance.AddXZ(xz);
            GameLevel.Instance.AddXZ();
        }
    }

    private void SpawnTile(Int2 xz)
    {
        if (mPrefabs.Length == 0)
            return;

        ProceduralTilesInfo top = GetInfo(new Int2(xz.x, xz.y + 1));
        ProceduralTilesInfo bottom = GetInfo(new Int2(xz.x, xz.y - 1));
        ProceduralTilesInfo right = GetInfo(new Int2(xz.x + 1, xz.y));
        ProceduralTilesInfo left = GetInfo(new Int2(xz.x - 1, xz.y));

        // 和已有邻居对上的边最多的地块里随机挑一个
        List<int> best = new List<int>();
        int bestScore = -1;
        for (int i = 0; i < mInfos.Length; i++)
        {
            ProceduralTilesInfo info = mInfos[i];
            if (info == null)
                continue;
            // The score counts the sides whose edge type matches an existing neighbour; with no
            // neighbours every prefab scores 0 and any of them may be chosen.
            int score = 0;
            if (top != null && info.Top == top.Bottom) score++;
            if (bottom != null && info.Bottom == bottom.Top) score++;
            if (right != null && info.Right == right.Left) score++;
            if (left != null && info.Left == left.Right) score++;
            if (score > bestScore)
            {
                bestScore = score;
                best.Clear();
            }
            // A new best score clears the list first, so the list ends up holding every index with
            // the highest score.
            if (score == bestScore)
                best.Add(i);
        }
        if (best.Count == 0)
            return;

        GameObject prefab = mPrefabs[best[Random.Range(0, best.Count)]];
        // The pool path is rebuilt from the prefab name under Tiles, the same folder Awake loaded
        // from.
        Transform trans = PoolPrefabHelper.SpawnPrefab("Tiles/" + prefab.name, new Vector3(xz.x * TileSize, 0f, xz.y * TileSize), Quaternion.identity);
        if (trans == null)
            return;

        ProceduralTile tile = new ProceduralTile();
        tile.prefab = trans.gameObject;
        tile.xz = xz;
        mTiles[xz] = tile;
    }

    private ProceduralTilesInfo GetInfo(Int2 xz)
    {
        ProceduralTile tile = TilesExise(xz);
        return tile != null && tile.prefab != null ? tile.prefab.GetComponent<ProceduralTilesInfo>() : null;
    }
}
