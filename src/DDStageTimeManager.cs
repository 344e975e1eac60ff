/// <summary>
/// Holds a shared time scale for everything but the hero; Reset sets it to 1.
/// </summary>
public class DDStageTimeManager
{
    public static float TimeScaleExceptHero;

    public static void Reset()
    {
        TimeScaleExceptHero = 1f;
    }
}
