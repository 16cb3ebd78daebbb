/*
 * Declares shared enums for menu functions, inventory icons, potion types, enemy states and player
 * states, with each member pinned to an explicit integer value.
 */
using UnityEngine;

public enum ControlMenuFuntions
{
    PAUSE = 0,
    MENU = 1,
    EXTRAS = 2
}

public enum StateInventarioIcons
{
    SWORD = 0,
    SHIELD = 1,
    BOW = 2,
    TORCH = 3,
    AXE = 4,
    PICKAXE = 5
}

public enum TipoPostions
{
    CURA = 0,
    ENERGY = 1
}

public enum enemyState
{
    IDLE = 0,
    PATROL = 1,
    ALERT = 2,
    EXPLORE = 3,
    FOLLOW = 4,
    FURY = 5,
    WHAT = 6
}

public enum playerState
{
    UNARMED = 0,
    ARMED = 1,
    DEFENSE = 2,
    NULL = 3
}
