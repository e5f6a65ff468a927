namespace Dig
{
    /// <summary>
    /// What a clicked board piece is. GRASS comes first, so a DigPara made without a category
    /// (a tree's) is dug with dig points like grass.
    /// </summary>
    public enum Clicker_Category
    {
        GRASS,
        ZOMBIE,
        SAVE_CREATURE
    }
}
