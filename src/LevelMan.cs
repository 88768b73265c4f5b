using UnityEngine.SceneManagement;

/// <summary>
/// Names the Mission Gone Serious level being played, so the hero runs that level's codec calls.
/// </summary>
public static class LevelMan
{
    public static string level
    {
        get
        {
            switch (SceneManager.GetActiveScene().name)
            {
                case "MGF":
                    return "MGF_Main";
                case "MGF_ELEVATOR":
                    return "MGF_Elevator";
                default:
                    return SceneManager.GetActiveScene().name;
            }
        }
    }
}
