namespace Dig
{
    /// <summary>
    /// How much of a resource a map spot holds, from most to none.
    /// </summary>
    public enum NUMBER_OF_ITEM
    {
        MANY,
        MORE,
        NORMAL,
        LITTLE,
        NONE
    }
}
