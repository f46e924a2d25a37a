using UnityEngine;

/// <summary>
/// Main panel of the guess-the-size game. While a guess runs (ChooseStart, Choosing) pukepaicount
/// counts frames from 0 to PuKePaiSpeed - 1 and starts over; each PuKePai draws a new card on the
/// last frame of the cycle. Stopping the guess freezes the cards.
/// </summary>
public class UIGuessMainPanel : MonoBehaviour
{
    public static UIGuessMainPanel instance;

    public int PuKePaiSpeed = 5;
    public int pukepaicount = 0;
    public GuessState guessState = GuessState.Refreshing;

    void Awake()
    {
        instance = this;
    }

    public static UIGuessMainPanel SharedGuessTheSizeMain()
    {
        return instance;
    }

    public void OnClickStart()
    {
        pukepaicount = 0;
        guessState = GuessState.ChooseStart;
    }

    public void OnClickStop()
    {
        guessState = GuessState.Choosed;
    }

    void Update()
    {
        switch (guessState)
        {
            case GuessState.ChooseStart:
                pukepaicount = (pukepaicount + 1) % PuKePaiSpeed;
                guessState = GuessState.Choosing;
                break;
            case GuessState.Choosing:
                pukepaicount = (pukepaicount + 1) % PuKePaiSpeed;
                break;
            default:
                break;
        }
    }
}
