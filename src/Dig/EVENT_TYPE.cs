namespace Dig
{
    /// <summary>
    /// Events sent through EventManager; the comment on each tells its param.
    /// </summary>
    public enum EVENT_TYPE
    {
        CLICKER_CLICK,              // DigPara
        TILE_CLICKED,               // none
        GET_PACKAGE_ITEM,           // PassPackageItem
        DIG,                        // DigPara
        OPERATE_VALUE,              // OperateValuePara
        BUILD_ITEM,                 // BuildItemPara
        ENTER_POS,                  // PassString, the spot's name
        HAS_ENTER_DIFFERENT_MAP,    // none
        ADD_FOOD,                   // PassInt
        ADD_MONEY,                  // PassInt
        ACTIVE_SKILL,               // PassInt, the skill id
        GET_ITEM,                   // ItemPara
        GO_HOME,                    // none
        SHOW_INFO                   // PassString
    }
}
