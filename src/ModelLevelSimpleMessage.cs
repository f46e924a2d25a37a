/*
 * Builds a condensed view of one level from a full ModelLevelMessage and a star count, and keeps
 * the source message in Full_Message.
 */
using System.Collections.Generic;

public class ModelLevelSimpleMessage
{

	public int id;
	public string iconSpriteName;
	public int starNumber;
	public string target;
	public int physicalConsumption;
	public List<Item> Gift_Package_Reward;
	public bool isOpen;

	public ModelLevelMessage Full_Message;

	public ModelLevelSimpleMessage(ModelLevelMessage message, int starNum)
	{
		this.id = message.levelID;
		this.iconSpriteName = message.iconSpriteName;
		this.starNumber = starNum;

		// The description is derived from the passed star count.
		this.target = message.getTargetDescription (starNum);

		this.physicalConsumption = message.physicalConsumption;
		this.Gift_Package_Reward = message.getGiftPackageReward();

		this.Full_Message = message;

		// Open when the next challenge level is at or past this id, so with next level 5, level 5
		// is open and level 6 is not.
		this.isOpen = (ModelLevelCompleteManager.instance.NextChallengeLevel() >= this.id) ? true : false;
	}

}
