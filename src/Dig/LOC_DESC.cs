namespace Dig
{
    /// <summary>
    /// Kinds of resource a map spot holds.
    /// </summary>
    public enum LOC_DESC
    {
        Tree,
        Rock,
        Ore,
        Grass,
        Water,
        Meat
    }
}
