/*
 * Base for track segments: Init seeds the random generator before calling the OnInit hook, so
 * subclasses can draw random values there. The chunk, obstacle and build getters return null
 * unless a subclass overrides them.
 */
using Data;
public class Segment : IDataSerializable
{
	public SegmentType type;

	public float probability;

	public string id;

	protected RandomGenerator rnd = new RandomGenerator();

	public Segment(SegmentType type)
	{
		this.type = type;
	}

	public void Init(int randomSeed)
	{
		rnd.Init(randomSeed);
		OnInit();
	}

	protected virtual void OnInit()
	{
	}

	public virtual bool HasNextChunk()
	{
		return true;
	}

	public virtual TrackChunk GetNextChunk()
	{
		return null;
	}

	public virtual ObstacleGroupData[] GetObstacles()
	{
		return null;
	}

	public virtual BuildGroupData[] GetBuilds()
	{
		return null;
	}

	public virtual void Serialize(DataSerializer dataSerializer)
	{
	}
}
