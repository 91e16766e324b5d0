public static class Global
{
    public static bool inMenu = true;
    public static int startMenuPoint = 0;
    public static bool inGame = false;
    public static int currentLevel = 0;
    public static int health = 3;
    public static int maxHealth = 3;
    public static int reloadAdd = 0;
    public static int experiencePointsToSpend = 0;
    public static int score = 0;
    public static int selectedElement = 0;
    public static bool GameOver = false;
    public static bool Victory = false;
    public static float GameOverTime = 0f;
    public static float cameraShake = 0f;

    /// <summary>
    /// Starts a new game on level 1; the menu shows until the fade to black ends.
    /// </summary>
    public static void resetGame(){
        health = 3;
        maxHealth = 3;
        reloadAdd = 0;
        experiencePointsToSpend = 0;
        score = 0;
        selectedElement = 0;
        GameOver = false;
        Victory = false;
        GameOverTime = 0f;
        currentLevel = 1;
        inGame = true;
    }

    /// <summary>
    /// Starts the next level; health refills to maxHealth, so a heart bought between levels counts.
    /// </summary>
    public static void goInGame(){
        currentLevel += 1;
        inGame = true;
        health = maxHealth;
    }
}
