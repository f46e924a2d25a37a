/*
 * Shows a playing card's number and suit in two corners. While the guess panel is in ChooseStart
 * or Choosing, it redraws the card at random each frame in which the panel's pukepaicount equals
 * PuKePaiSpeed minus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuKePai : MonoBehaviour {

    public Text NumLT;
    public Text NumRB;
    public Image HuaSeLT;
    public Image HuaSeRB;

    public void ShowNum(int num,Color c)
    {
        // 1 is shown as A; any other value is shown as its digits.
        if (num == 1)
        {
            NumLT.text = "A";
            NumRB.text = "A";
        }
        else
        {
            NumLT.text = num+"";
            NumRB.text = num+"";
        }
        NumLT.color = c;
        NumRB.color = c;

        
    }
    public void ShowHuaSe(int hsId)
    {
        ImageUtil.SetSprite(HuaSeLT,"daxiao_pukepai_" + hsId);
        ImageUtil.SetSprite(HuaSeRB,"daxiao_pukepai_" + hsId);
    }

    public Color GetHuaSeColor(int hsId)
    {
        Color res;
        // Suit ids 0 and 2 are red; every other id is black.
        if (hsId == 0 || hsId == 2)
        {
            res = Color.red;
        }
        else
        {
            res = Color.black;
        }
        return res;
    }

	// Update is called once per frame
	void Update () 
    {
        int temp = UIGuessMainPanel.SharedGuessTheSizeMain().pukepaicount;
        int per = UIGuessMainPanel.SharedGuessTheSizeMain().PuKePaiSpeed;

        switch (UIGuessMainPanel.SharedGuessTheSizeMain().guessState)
        {
            case GuessState.ChooseStart:
            case GuessState.Choosing:
                if (temp == per - 1)
                {
                    // Integer Random.Range excludes its upper bound, so suit ids run 0 to 3 and
                    // numbers run 1 to 10.
                    int hsId = Random.Range(0, 4);
                    int num = Random.Range(1, 11);
                    ShowNum(num, GetHuaSeColor(hsId));
                    ShowHuaSe(hsId);
                }
                break;
            case GuessState.Choosed:
                break;
            default:
                break;
        }
	}
}
