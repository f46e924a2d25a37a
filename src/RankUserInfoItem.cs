/*
 * Shows one ranking row by copying a user's nickname, rank and score into its three text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankUserInfoItem : MonoBehaviour {

	public	Text		UserNiekname;		//用户昵称
	public	Text		UserRank;			//排名
	public	Text		UserScore;			//积分

	public void RefreshItem (AldeniaUserInfo pData)
	{
		UserNiekname.text =pData.nickName;
		UserRank.text = pData.rank.ToString();
		UserScore.text = pData.score;
	}

}
