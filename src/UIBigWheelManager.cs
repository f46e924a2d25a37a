using UnityEngine;

/// <summary>
/// State of the UIBigWheelMainPanel wheel, set by init before the panel is shown: the wheel type
/// (the endless mode type), the reward the spin is played for, and the stars the player has
/// gathered toward the wheel. Stars are saved per wheel type.
/// </summary>
public class UIBigWheelManager
{
    private const string KEY_STARS = "big_wheel_stars_";
    private const string KEY_STAR_TYPES = "big_wheel_star_types";

    private static UIBigWheelManager s_instance;

    public int wheelType;
    public int rewardID;
    public int rewardNumber;
    /// <summary>
    /// True when the wheel is opened for a reward (rewardID and rewardNumber are set); false when
    /// it is opened from the menu just to play.
    /// </summary>
    public bool isForReward;

    public static UIBigWheelManager instance
    {
        get { return SharedUIBigWheelManager(); }
    }

    public static UIBigWheelManager SharedUIBigWheelManager()
    {
        if (s_instance == null)
        {
            s_instance = new UIBigWheelManager();
        }
        return s_instance;
    }

    public void init(int type, int rewardID, int rewardNumber)
    {
        wheelType = type;
        this.rewardID = rewardID;
        this.rewardNumber = rewardNumber;
        isForReward = true;
    }

    /// <summary>
    /// count is the number of spins the wheel grants; isForReward false leaves no reward set.
    /// </summary>
    public void init(int type, int count, bool isForReward)
    {
        wheelType = type;
        rewardID = -1;
        rewardNumber = count;
        this.isForReward = isForReward;
    }

    public int getStars()
    {
        return PlayerUtils.GetInt(KEY_STARS + wheelType, 0);
    }

    public void clearAllStars()
    {
        int types = PlayerUtils.GetInt(KEY_STAR_TYPES, 0);
        for (int i = 0; i < 31; i++)
        {
            if ((types & (1 << i)) != 0)
            {
                PlayerUtils.Save(KEY_STARS + i, 0);
            }
        }
        PlayerUtils.Save(KEY_STAR_TYPES, 0);
    }
}
