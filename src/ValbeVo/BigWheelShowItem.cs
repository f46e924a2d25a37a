/*
 * Holds an item id, a float rate, a count and a type, all set together by Init.
 */
namespace ValbeVo
{
	public class BigWheelShowItem
	{
		public int itemId;

		public float rate;

		public int count;

		public int type;

		/// <summary>
		/// Overwrites all four public fields as given, with no range or validity checks.
		/// </summary>
		public void Init(int pItemID, float pRate, int pCount, int pType)
		{
			this.itemId = pItemID;
			this.rate = pRate;
			this.count = pCount;
			this.type = pType;
		}
	}
}
