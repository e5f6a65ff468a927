namespace STUDY
{
    /// <summary>
    /// The lesson a card trains; NULL means none.
    /// </summary>
    public enum LESSION_CATEGORY
    {
        NULL,
        CHINESE,
        MATH,
        ENGLISH,
        SCIENCE,
        LIBERAL
    }
}
