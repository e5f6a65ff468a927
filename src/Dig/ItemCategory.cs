namespace Dig
{
    /// <summary>
    /// What BUILD_ITEM places on the board.
    /// </summary>
    public enum ItemCategory
    {
        Road
    }
}
