public class CheckPoint
{
    public static CenterGame cenGame;

    public Boss BossInstance(Boss boss) => boss;
}
