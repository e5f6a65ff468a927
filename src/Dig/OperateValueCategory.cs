namespace Dig
{
    /// <summary>
    /// Which stock an OperateValuePara changes.
    /// </summary>
    public enum OperateValueCategory
    {
        Dig,
        Bullet
    }
}
