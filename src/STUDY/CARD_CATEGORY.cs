namespace STUDY
{
    /// <summary>
    /// The kind of a card; each card type sets its own in OnEnable.
    /// </summary>
    public enum CARD_CATEGORY
    {
        Study,
        Play,
        Novel
    }
}
