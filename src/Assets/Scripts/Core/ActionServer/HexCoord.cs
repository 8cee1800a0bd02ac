using System;

/// <summary>
/// A hex's place on the board, which can be serialized where the HexComponent cannot
/// </summary>
[Serializable]
public class HexCoord
{
    public int x;
    public int y;

    public HexCoord(HexComponent hex) : this(hex.x, hex.y)
    {
    }

    public HexCoord(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public HexComponent ToHexComponent()
    {
        // Needs HexGridController.Instance set; x and y are not range-checked here.
        return HexGridController.Instance[x, y];
    }
}
