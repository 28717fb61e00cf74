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
/// Internal, unlike the other enums, so only this assembly can use it.
/// </summary>
internal enum KoopaTheQuickState
{
    IDLE,
    TALK,
    RUN,
    GIVESTAR,
    FINISHED
}
