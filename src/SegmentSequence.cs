/*
 * Plays back a fixed array of track chunks in order, handing out a clone of each and flipping all
 * of them or none, with that choice made once per Init. The lookup helpers restart the sequence
 * with Init(0) and then lay the chunks end to end from the origin, each positioned after the one
 * before it. Positioning this way is what lets them find a chunk by point, by bounds or by index.
 * Serialize writes the chunk, obstacle and build arrays together with useSpline and buildLoadType.
 */
using System;
using UnityEngine;
using Data;

public class SegmentSequence : Segment
{
	[DataSerializable(factory = typeof(TrackChunkFactory), editorName = "路段")]
	public TrackChunk[] chunks;

	[DataSerializable(factory = typeof(ObstacleGroupFactory), editorName = "障碍方案")]
	public ObstacleGroupData[] obstacles;

	[DataSerializable(factory = typeof(BuildGroupFactory), editorName = "装饰方案")]
	public BuildGroupData[] builds;

	public bool flippable;

	[DataSerializable(editorName = "使用引导线")]
	public bool useSpline;

	[DataSerializable(editorName = "装饰加载方式")]
	public BuildLoadType buildLoadType;

	/// <summary>
	/// Index into chunks of the next chunk to hand out; OnInit resets it and GetNextChunk advances
	/// it.
	/// </summary>
	private int chunkOffset;

	/// <summary>
	/// Number of chunks handed out since the last Init, stamped into each chunk's debug info.
	/// </summary>
	private int chunkNumber;

	private int currentItemSetNumber;

	/// <summary>
	/// Chosen once in OnInit and applied to every chunk until the next Init.
	/// </summary>
	private bool currentFlip;

	public SegmentSequence()
		: base(SegmentType.Sequence)
	{
	}

	public override void Serialize(DataSerializer dataSerializer)
	{
		base.Serialize(dataSerializer);
		dataSerializer.Serialize("chunks", ref chunks, DefaultDataSerializableFactory<TrackChunk>.Instance);
		dataSerializer.Serialize("obstacles", ref obstacles, DefaultDataSerializableFactory<ObstacleGroupData>.Instance);
		dataSerializer.Serialize("builds", ref builds, DefaultDataSerializableFactory<BuildGroupData>.Instance);
		dataSerializer.Serialize("useSpline", ref useSpline);
		dataSerializer.Serialize("buildLoadType", ref buildLoadType);
	}

	public override bool HasNextChunk()
	{
		// A null chunks array counts as empty, and iteration ends once the offset reaches the
		// array length.
		return chunks != null && chunkOffset < chunks.Length;
	}

	private bool SelectFlip()
	{
		// In the editor outside play mode this never flips and draws no random value. Otherwise
		// exactly one value is drawn before flippable is checked, so the random stream advances
		// the same way whether or not the sequence can flip.
		if (Application.isEditor && !Application.isPlaying)
		{
			return false;
		}
		// A value of exactly 0.5 does not flip; only values strictly above it do.
		if (!(rnd.value > 0.5f))
		{
			return false;
		}
		if (!flippable)
		{
			return false;
		}
		return true;
	}

	protected override void OnInit()
	{
		chunkOffset = 0;
		chunkNumber = 0;
		currentFlip = SelectFlip();
	}

	public override TrackChunk GetNextChunk()
	{
		// Works on a clone, so the flip and debug info leave the stored chunk unchanged. There is
		// no bounds check here, so callers must check HasNextChunk first.
		TrackChunk trackChunk = chunks[chunkOffset].CloneConfiguration();
		chunkOffset++;
		if (currentFlip)
		{
			trackChunk.Flip();
		}
		trackChunk.debugInfo.chunkNumber = chunkNumber;
		trackChunk.debugInfo.flipped = currentFlip;
		trackChunk.debugInfo.itemSetNumber = currentItemSetNumber;
		chunkNumber++;
		return trackChunk;
	}

	public override ObstacleGroupData[] GetObstacles()
	{
		return obstacles;
	}

	public override BuildGroupData[] GetBuilds()
	{
		return builds;
	}

	/// <summary>
	/// Builds a one-chunk, non-flippable sequence with an empty obstacle array and builds left
	/// null.
	/// </summary>
	public static SegmentSequence GenerateStraightSegment(float len, TrackChunk chunkCopyLookFrom = null)
	{
		SegmentSequence segmentSequence = new SegmentSequence();
		TrackChunk trackChunk = TrackChunk.GetStraightChunk(len, chunkCopyLookFrom);
		segmentSequence.chunks = new TrackChunk[1] { trackChunk };
		segmentSequence.obstacles = new ObstacleGroupData[0];
		segmentSequence.flippable = false;
		return segmentSequence;
	}

	/// <summary>
	/// Init(0) rewinds the sequence and, outside the editor, rerolls the flip with seed 0. The
	/// point only has to be inside a chunk for that chunk to compete. A later chunk replaces the
	/// best only when strictly closer, so for squared distances 4, 1, 1 the result is index 1. Any
	/// chunk that cannot be initialized makes the whole call return null and -1, even after a hit.
	/// </summary>
	public TrackChunk FindClosestTrackChunk(Vector3 position, out int chunkNumber)
	{
		Init(0);
		TrackChunk trackChunk = null;
		int chunkIndex = 0;
		TrackChunkHitInfo hitInfo = default(TrackChunkHitInfo);
		TrackChunk result = null;
		int closestChunkNumber = -1;
		float closestSqrDistance = 0f;
		while (HasNextChunk())
		{
			TrackChunk nextChunk = GetNextChunk();
			if (!nextChunk.CanBeInitialized())
			{
				chunkNumber = -1;
				return null;
			}
			// Each chunk is placed after the previous one (null for the first), so chunks must be
			// initialized in sequence order.
			nextChunk.InitPosition(trackChunk, Vector3.zero, Quaternion.identity);
			nextChunk.Init(TrackMaterialFactory.Instance.GetMaterial(nextChunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION);
			if (nextChunk.IsPointInside(position, out hitInfo))
			{
				float sqrMagnitude = (position - hitInfo.waypoint.position).sqrMagnitude;
				if (result == null || !(sqrMagnitude >= closestSqrDistance))
				{
					result = nextChunk;
					closestChunkNumber = chunkIndex;
					closestSqrDistance = sqrMagnitude;
				}
			}
			chunkIndex++;
			trackChunk = nextChunk;
		}
		chunkNumber = closestChunkNumber;
		return result;
	}

	/// <summary>
	/// Returns the first chunk whose geometry intersects the bounds, not the closest, with
	/// chunkNumber set to its index. When nothing intersects, chunkNumber is -1. When a chunk
	/// cannot be initialized, the result is null but chunkNumber holds that chunk's index.
	/// </summary>
	public TrackChunk FindClosestTrackChunk(Bounds bounds, out int chunkNumber)
	{
		Init(0);
		TrackChunk trackChunk = null;
		chunkNumber = 0;
		while (HasNextChunk())
		{
			TrackChunk nextChunk = GetNextChunk();
			if (!nextChunk.CanBeInitialized())
			{
				return null;
			}
			nextChunk.InitPosition(trackChunk, Vector3.zero, Quaternion.identity);
			nextChunk.Init(TrackMaterialFactory.Instance.GetMaterial(nextChunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION);
			if (nextChunk.IntersectsBounds(bounds))
			{
				return nextChunk;
			}
			chunkNumber++;
			trackChunk = nextChunk;
		}
		chunkNumber = -1;
		return null;
	}

	public TrackChunk GetTrackChunkByNumber(int chunkNumber)
	{
		return GetTrackChunkByNumber(chunkNumber, true);
	}

	/// <summary>
	/// Every earlier chunk is positioned and initialized because each chunk's placement depends on
	/// its predecessor. For example, a chunkNumber of 2 initializes chunks 0 and 1 and returns
	/// chunk 2. With initWaypoints false, only the target skips the CanBeInitialized check. An
	/// out-of-range number returns null.
	/// </summary>
	public TrackChunk GetTrackChunkByNumber(int chunkNumber, bool initWaypoints)
	{
		Init(0);
		TrackChunk trackChunk = null;
		while (HasNextChunk())
		{
			TrackChunk nextChunk = GetNextChunk();
			nextChunk.InitPosition(trackChunk, Vector3.zero, Quaternion.identity);
			TrackMaterial material = TrackMaterialFactory.Instance.GetMaterial(nextChunk.trackType);
			if (chunkNumber == 0)
			{
				if (initWaypoints && !nextChunk.CanBeInitialized())
				{
					return null;
				}
				nextChunk.Init(material.WAYPOINT_INTERPOLATION_RESOLUTION);
				return nextChunk;
			}
			if (!nextChunk.CanBeInitialized())
			{
				return null;
			}
			nextChunk.Init(material.WAYPOINT_INTERPOLATION_RESOLUTION);
			chunkNumber--;
			trackChunk = nextChunk;
		}
		return null;
	}

	public int GetFirstTrackChunkNumber(TrackChunk trackChunk)
	{
		// Searches the stored configuration array, not handed-out clones, and gives -1 when the
		// chunk is absent.
		return Array.IndexOf(chunks, trackChunk);
	}

	public int GetMaxChunkNumber()
	{
		// Valid chunk numbers run from 0 to this value minus one.
		return chunks.Length;
	}
}
