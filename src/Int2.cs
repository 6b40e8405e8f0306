/// <summary>
/// 地块坐标: x对应世界x, y对应世界z
/// </summary>
public struct Int2
{
    public int x, y;

    public Int2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
