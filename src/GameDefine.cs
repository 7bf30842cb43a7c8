////////////////////////////////////////////////////
//ES2相关

/// <summary>
/// 特效类型
/// </summary>
public enum eCloudFlowBehavior
{
    /// <summary>
    /// 左右方向切换
    /// </summary>
    SwitchLeftRight = 0,
    /// <summary>
    /// 特定方向流动
    /// </summary>
    FlowTheSameWay = 1,
}

//每一个点的运动类型
public enum eMoveMethod
{
    LeftRight = 0,
    UpDown,
    CircularXY_Clockwise,
    CircularXY_CounterClockwise,
    CircularXZ_Clockwise,
    CircularXZ_CounterClockwise,
    CircularYZ_Clockwise,
    CircularYZ_CounterClockwise,
}
////////////////////////////////////////////////////


//主角状态机


public enum eFSM_STATE
{
    idle,
    hit,
    
    run,
    behit,
    hit_end,
    death,
    
}

public enum eDUMMY
{
    npc,
    attack,
}

/// <summary>
/// Message types sent between entities. Members that end in _RESULT appear to report back after the
/// matching action.
/// </summary>
public enum eMSG_TYPE
{
    //行动
    MOVE,   //行动
    MOVE_STOP,  //停止行动
    MOVE_STOP_RESULT,

    //动画
    ANIMATE_PLAY,  //动画播放
    ANIMATE_STOP,   //动画停止播放
    ANIMATE_STOP_RESULT,

    //特效
    EFFECT_STOP_RESULT,

    //声音
    SOUND_STOP_RESULT,

        
    FOLLOW_ENTITY,      //跟随物体

    //技能
    HIT,

    READY_HIT,   //准备攻击
    END_HIT,     //结束攻击

    BE_HIT,    //被击

    COLLIDER_TRIGGER,

    STUN,

    RESULT, //结果
}


public enum eITEM_TYPE
{
    equip,
    use,
    item,
    active,
}


public enum eBUILDER_TYPE
{
    none,
    wood,
    stone,
    house,
}

public enum eBUILDER_STATE
{
    start,
    complete,
    reward,
}

public enum eEQUIP
{
    weapon,
    armor,
    book,
}

public enum eUSE
{
    shield,
    strengthen_start,
    rate_up,
}

public enum eACTIVE
{
    auto_attack,
}

public enum eITEM
{
    wood,
    stone,
}

public enum eREWARD_TYPE
{
    gold,
    cash,
}

public enum eCOST_TYPE
{
    gold,
    cash,
}

/// <summary>
/// Ability types. The member none is 0, so it is the value a missing XML field gives through
/// default(T).
/// </summary>
public enum eABILITY_TYPE
{
    none,
    attack,
    defence,
    cri,
    hp,

    attack_add,
    attack_add_failed,

    attack_hp_up,
    attack_add_hp_down,
}
public enum eCOLLIDER_TYPE
{
    monster,
    player,
}
/// <summary>
/// Game flow phases. eRANDOMGAME_STATE repeats the same names, but it is a separate type and cannot
/// be assigned to this one without a cast.
/// </summary>
public enum eGAME_STATE
{
    ready,
    attack_ready,
    attack,
    attack_end,
    result,
}

public enum eENTITY_TYPE
{
    user,
    monster,
}

/// <summary>
/// hp_heal is 0, so an unparsed damage type reads as a heal.
/// </summary>
public enum eDAMAGE_TYPE
{
    hp_heal,
    hp_damage,
    hp_cri,
    miss,
}

public enum eRANDOMGAME_STATE
{
    ready,
    attack_ready,
    attack,
    attack_end,
    result,
}

/// <summary>
/// String-table indices named in code. LEAVE_ASK is the quit question.
/// </summary>
public enum eSTRING_TABLE
{
    LEAVE_ASK = 1011,
}

/// <summary>
/// Item indices of the resources the building plots give; compared with and passed as ints.
/// </summary>
public static class eRESOURCE_ITEM
{
    public const int RESOURCE_ITEM_WOOD = 1000;
    public const int RESOURCE_ITEM_STONE = 1001;
}

/// <summary>
/// Building plot levels, compared with BuilderData.level.
/// </summary>
public static class eBUILDER_LEVEL
{
    public const int Lvl1 = 1;
    public const int Lvl2 = 2;
    public const int Lvl3 = 3;
}
