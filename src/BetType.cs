/*
 * Draw bet sizes: none, a single draw, or a ten-draw.
 */
using ValbeVo.FF;

//抽卡的下注类型
public enum BetType
{
	None = 0,
	OneBet = 1,
	TenBet = 2
}
