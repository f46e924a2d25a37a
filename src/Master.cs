using UnityEngine;

/// <summary>
/// 游戏状态与模式。暂停时记下原来的状态，取消暂停时还原
/// </summary>
public static class Master
{
    private static GameState gameState = GameState.None;
    private static GameState stateBeforePause = GameState.None;
    private static PauseState pauseState = PauseState.无;

    public static GameMode gameMode = GameMode.NormalRun;

    public static GameState GameState
    {
        get { return gameState; }
        set { gameState = value; }
    }

    public static PauseState PauseState
    {
        get { return pauseState; }
    }

    public static bool IsGameRun()
    {
        return gameState == GameState.Running;
    }

    public static void SetPause(PauseState state)
    {
        if (gameState != GameState.Pause)
            stateBeforePause = gameState;
        pauseState = state;
        gameState = GameState.Pause;
    }

    public static void RestPause()
    {
        if (gameState != GameState.Pause)
            return;
        pauseState = PauseState.无;
        gameState = stateBeforePause;
    }
}
