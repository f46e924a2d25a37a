using UnityEngine;

/// <summary>
/// Holds a row's nickname, rank and score as plain strings.
/// </summary>
public class RankUserInfoData {
	
	public 	string	UserNiekname;		//用户昵称
	public	string	UserRank;			//排名
	public	string	UserScore;			//积分
}
