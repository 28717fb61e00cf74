/// <summary>
/// Named value sets for states, variants, coin kinds and weapons; each member takes an int value
/// counting up from zero in declaration order, so inserting or reordering members changes the
/// numbers of later ones.
/// </summary>
public enum BooState
{
    ROAM,
    PLAYERNEAR,
    RETREAT
}

public enum BowserState
{
    TALK,
    FOLLOW,
    SLASH,
    BREATHFIRE,
    WAIT,
    KILLED
}

public enum BowserType
{
    DARKWORLD,
    FIRESEA,
    SKY
}

public enum BullyState
{
    FINDWANDERPOSITION,
    WANDER,
    CHASE,
    SHOT,
    HITPLAYER
}

public enum CheepChompState
{
    FINDWANDERPOS,
    WANDER,
    CHASE
}

public enum ChuckyaState
{
    FINDPOS,
    ROTATETOPOS,
    MOVETOPOS,
    ROTATETOPLAYER,
    GOTOPLAYER,
    ATTACK,
    WAIT
}

public enum CoinType
{
    /// <summary>
    /// GOLD_COIN is 0, so a default or unassigned CoinType reads as GOLD_COIN; RED_COIN is 1 and
    /// BLUE_COIN is 2.
    /// </summary>
    GOLD_COIN,
    RED_COIN,
    BLUE_COIN
}

public enum GoombaState
{
    FINDWANDERPOSITION,
    ROTATETOWARDSWANDERPOSITON,
    WANDER,
    SPOTTED,
    CHASE,
    HITPLAYER,
    RETREAT
}

public enum HeaveHoState
{
    FINDWANERPOS,
    WANDER,
    FOLLOW
}

public enum KingBombState
{
    IDLE,
    TALK,
    STOMP,
    FOLLOW,
    SHOOT,
    HIT,
    KILLED
}

/// <summary>
/// Declared internal, unlike the other enums here, so it is visible only inside its own assembly,
/// and a public member exposing it would not compile.
/// </summary>
internal enum KoopaTheQuickState
{
    IDLE,
    TALK,
    RUN,
    GIVESTAR,
    FINISHED
}

public enum MrIState
{
    ROTATING,
    TRACKINGPLAYER,
    RETREAT
}
public enum PirahnaPlantState
{
    SLEEP,
    WAKE,
    ATTACK
}
public enum PokeyState
{
    FINDWANDERPOS,
    WANDER,
    TRACKPLAYER
}
public enum ScuttleBugState
{
    FINDROAMPOINT,
    ROAM,
    ATTACKPLAYER
}
public enum SpindriftState
{
    FINDWANDERPOS,
    WANDER,
    GOTOPLAYER,
    WAIT
}
public enum TTCBarState
{
    WAIT,
    OUT,
    IN
}
public enum ThwompState
{
    UP,
    DOWN,
    WAITUP,
    WAITDOWN
}
public enum UnagiState
{
    IDLE,
    SWIMTOPATH,
    SWIMPATH
}

public enum Weapon
{
    /// <summary>
    /// NONE is 0, so default(Weapon) is NONE; M16 is 7.
    /// </summary>
    NONE,
    PISTOL,
    LANDMINE,
    SHOTGUN,
    POLTERGUST,
    SNIPER,
    ROCKETLAUNCHER,
    M16
}

public enum WhompKingState
{
    IDLE,
    TALKTOPLAYER,
    GOTOPLAYER,
    ATTACK,
    WAIT,
    RECOVER,
    DEFEATED
}
public enum WhompState
{
    /// <summary>
    /// POINT2 is declared first with value 0, so a default WhompState is POINT2, not POINT1.
    /// </summary>
    POINT2,
    ROTATEPOINT1,
    POINT1,
    ROTATEPOINT2,
    ATTACK,
    RECOVER
}
