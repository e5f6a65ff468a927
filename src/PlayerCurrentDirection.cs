namespace Bicycle
{
    /// <summary>
    /// The four directions the rider can travel in.
    /// </summary>
    public enum PlayerCurrentDirection
    {
        up,
        down,
        left,
        right
    }
}
