/// <summary>
/// Plain record of an achievement's id, completion flag and two counters, all starting at zero or
/// false.
/// </summary>
public class AchievementInfo
{
    public int Id;
    public bool IsCompleted;
    public int CurrentValue;
    public int RequiredValue;

    public AchievementInfo()
    {
        Id = 0;
        IsCompleted = false;
        CurrentValue = 0;
        RequiredValue = 0;
    }
}
