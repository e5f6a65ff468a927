namespace DXC
{
    /// <summary>
    /// Events sent through EventManager; the comment on each tells its param.
    /// </summary>
    public enum EVENT_TYPE
    {
        GET_ITEM,               // GetItemPara
        PLAYER_HP_CHANGE,       // PassString
        PLAYER_GOLD_CHANGE,     // PassString
        PLAYER_ATTACK_CHANGE,   // PassString
        INFO_POPUP,             // PassString
        BATTLE_SUCCESS,         // none
        TALK_NPC,               // PassNPC
        HIT_MONSTER             // EnemyBase
    }
}
