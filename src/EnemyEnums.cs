/// <summary>
/// Enemy names, types, move and hit types, and states; the States up to CRAWL index
/// EnemyController's animator bools, and DEAD, which comes last, has none.
/// </summary>
public class EnemyEnums
{
    public enum CIVILIAN_NAME
    {
        DAN
    }
    public enum Type
    {
        NORMAL,
        EXPLODER,
        BURSTERS
    }
    public enum States
    {
        IDLE,
        WALK,
        RUN,
        ATTACK,
        BULLETHIT,
        LEGSHOT,
        CRAWL,
        DEAD
    }
    public enum MoveType
    {
        SLOW,
        FAST,
        RUNNER,
        CRAWLER
    }
    public enum HitType
    {
        NORMAL,
        ROAR,
        STEP_BACK
    }
    public enum Name
    {
        ZOMBIE,
        BOSS
    }
}
