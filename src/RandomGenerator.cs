/// <summary>
/// 可设种子的随机数（xorshift32）：同一种子得到同一序列
/// </summary>
public class RandomGenerator
{
	private uint state = 2463534242u;

	public void Init(int seed)
	{
		state = (uint)seed;
		// xorshift must not start from 0.
		if (state == 0) state = 2463534242u;
	}

	public uint NextUInt()
	{
		state ^= state << 13;
		state ^= state >> 17;
		state ^= state << 5;
		return state;
	}

	/// <summary>
	/// [0, 1) 之间的随机数
	/// </summary>
	public float value
	{
		get { return (NextUInt() >> 8) * (1f / 16777216f); }
	}

	/// <summary>
	/// [min, max) 之间的随机整数
	/// </summary>
	public int Range(int min, int max)
	{
		if (max <= min) return min;
		return min + (int)(NextUInt() % (uint)(max - min));
	}
}
