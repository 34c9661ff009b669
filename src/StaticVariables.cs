/// <summary>
/// Holds values shared across scenes in static fields, which scene loads leave untouched since only
/// objects are rebuilt, plus the PlayerPrefs key names that scripts and tests read.
/// </summary>
public enum e_MenuState { None, CarSelection }

public static class StaticVariables
{
    public static e_MenuState enum_MenuState;
    public static string sv_sLoadScene = "Menu";                    //Scene that LoadingPage opens.
    public static int sv_iInitialLevel;                             //Level picked on the level selection screen.

    #region PlayerPrefs keys
    public const string sv_iprefLevels = "sv_iprefLevels";
    public const string sv_LevelSelectionArray = "sv_LevelSelectionArray";
    public const string sv_shareBtn1 = "sv_shareBtn1";
    public const string sv_shareBtn2 = "sv_shareBtn2";
    #endregion
}
