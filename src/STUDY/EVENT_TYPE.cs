namespace STUDY
{
    /// <summary>
    /// Events the cards send through EventManager; the comment on each tells its param.
    /// </summary>
    public enum EVENT_TYPE
    {
        OPERATE_TIME,       // PassInt
        OPERATE_STRENGTH,   // PassInt
        OPERATE_MOOD,       // PassInt
        OPERATE_LESSION,    // PassLessionValue
        SHOW_INFO           // PassString
    }
}
