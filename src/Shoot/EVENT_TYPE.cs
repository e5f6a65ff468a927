namespace Shoot
{
    /// <summary>
    /// Events sent through EventManager; the comment on each tells its param.
    /// </summary>
    public enum EVENT_TYPE
    {
        CAMERA_SHAKE,               // none
        CAMERA_PUNCH,               // none
        WEAPON_NORMAL,              // none
        WEAPON_THROUGH,             // none
        WEAPON_AOE,                 // none
        SHADOW_START,               // none, the sender is the boss
        SHADOW_DEAD,                // none
        SHADOW_ALL_DEAD,            // none
        ENEMY_DAMAGED,              // never posted
        BATTLE_FAIL,                // none
        BATTLE_WIN,                 // PassLevelConfig
        ENERGY_REFRESH,             // none
        BOSS_DEAD,                  // none
        ENEMY_DEAD,                 // none
        NEW_LEVEL_ENTER,            // none
        FINISH_LOAD_NEXT_LEVEL      // PassLevelConfig
    }
}
