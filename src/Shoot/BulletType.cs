namespace Shoot
{
    /// <summary>
    /// The player's weapon: a plain bullet, one that pierces enemies, or one that explodes.
    /// </summary>
    public enum BulletType
    {
        Normal,
        Through,
        AOE
    }
}
