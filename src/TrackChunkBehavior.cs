/*
 * Builds and shows one track chunk's geometry under a GameObject. Init applies the chunk's
 * waypoint modifier, turns the interpolated waypoints into track points, and runs the chunk's
 * track, road-shoulder, sidewall and extra-sidewall generators into static MeshBuilders shared by
 * every instance. A child object for each part is created on first use and afterwards reactivated
 * or hidden. Each part's previous Mesh is handed back to its builder, so a repeated Init rewrites
 * meshes in place instead of allocating new ones. The results go to each part's MeshFilter and
 * MeshRenderer, and the track mesh also goes to a MeshCollider. Objects passed to AddGameObject
 * are parented here and destroyed by Clear, and Update lets the track material change every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrackChunkBehavior : MonoBehaviour
{
	/// <summary>
	/// Objects handed over through AddGameObject; Clear destroys them.
	/// </summary>
	private List<GameObject> otherGameObjects = new List<GameObject>();

	public string debugInfo = "";

	public TrackChunk chunk;

	private TrackPoint[] trackPoints;

	/// <summary>
	/// The builders are static and shared by all instances, so one Init must take its meshes out
	/// before another Init starts filling them.
	/// </summary>
	private static MeshBuilder meshBuilder = new MeshBuilder();

	/// <summary>
	/// One builder per shoulder strip, with all left strips first and then all right strips,
	/// matching the index used in Init.
	/// </summary>
	private static MeshBuilder[] roadShoulderMeshBuilder;

	private static MeshBuilder sidewallMeshBuilder = new MeshBuilder();

	private static MeshBuilder extraSidewallMeshBuilder = new MeshBuilder();

	private static MeshBuilder colliderMeshBuilder = new MeshBuilder();

	private GameObject trackObj;

	private MeshFilter trackMeshFilter;

	private MeshRenderer trackMeshRenderer;

	private Mesh trackMesh;

	private MeshCollider trackMeshCollider;

	private TrackMaterial trackMaterial;

	private GameObject roadShoulder;

	private MeshFilter[] roadShoulderMeshFilter;

	private MeshRenderer[] roadShoulderMeshRenderer;

	private Mesh[] roadShoulderMesh;

	private GameObject sidewall;

	private MeshFilter sidewallMeshFilter;

	private MeshRenderer sidewallMeshRenderer;

	private Mesh sidewallMesh;

	private GameObject extraSidewall;

	private MeshFilter extraSidewallMeshFilter;

	private MeshRenderer extraSidewallMeshRenderer;

	private Mesh extraSidewallMesh;

	/// <summary>
	/// Separate collision mesh, built only for Special2 materials with the default track generator.
	/// </summary>
	private Mesh colliderMesh;

	public TrackChunkEditorBehavior chunkEditorBehavior;

	public void Init(TrackChunk chunk, TrackPointGenerator pointsGenerator, TrackChunk lastChunk, GameObject model = null)
	{
		this.chunk = chunk;
		// The track child goes under the given model if there is one and under this object
		// otherwise, while the other parts always go under this object.
		InitTrackComponents((!(model == null)) ? model : base.gameObject);
		if (chunk.waypointModifier != null)
		{
			// Runs before GeneratePoints reads chunk.interpolatedWaypoints.
			chunk.waypointModifier.Modify(chunk);
		}
		trackPoints = pointsGenerator.GeneratePoints(chunk.interpolatedWaypoints);
		trackMaterial = TrackMaterialFactory.Instance.GetMaterial(chunk.trackType);
		// With fewer than two points none of the generators run, and the track keeps whatever its
		// freshly reset builder holds.
		if (trackPoints.Length > 1)
		{
			if (chunk.trackMeshGenerator != null)
			{
				// For Special2 with the default generator, a separate collider mesh is generated
				// alongside the visible one, reusing the previous collider Mesh when there is one.
				if (trackMaterial.type == TrackMaterialType.Special2 && chunk.trackMeshGenerator is TrackMeshGeneratorDefault)
				{
					if (colliderMesh != null)
					{
						colliderMeshBuilder.ReuseMesh(colliderMesh);
					}
					else
					{
						colliderMeshBuilder.CreateNewMesh();
					}
					chunk.trackMeshGenerator.SetColliderMeshCollider(colliderMeshBuilder);
				}
				chunk.trackMeshGenerator.GenerateMesh(meshBuilder, trackPoints, trackMaterial, chunk, lastChunk);
			}
			if (chunk.roadShoulderMeshGenerator != null && chunk.roadShoulderMeshGenerator.type == RoadShoulderMeshGeneratorType.Default)
			{
				InitRoadShoulderComponts(trackMaterial.leftRoadShoulder.Length + trackMaterial.rightRoadShoulder.Length);
			}
			else if (roadShoulder != null)
			{
				roadShoulder.SetActive(false);
			}
			// Offsets accumulate across strips, so each strip starts where the strips before it
			// end. The final values then push the sidewall past the outermost shoulder.
			Vector2 leftOffset = Vector2.zero;
			Vector2 rightOffset = Vector2.zero;
			if (chunk.roadShoulderMeshGenerator != null && chunk.roadShoulderMeshGenerator.type == RoadShoulderMeshGeneratorType.Default)
			{
				int builderIndex = 0;
				for (int i = 0; i < trackMaterial.leftRoadShoulder.Length; i++)
				{
					float angle = trackMaterial.leftRoadShoulder[i].angle;
					chunk.roadShoulderMeshGenerator.SetRoadShoulderAttribute(true, leftOffset, i);
					// The angle is in degrees. A strip of width 2 at 0° moves the offset to (2,0),
					// and a following strip of width 1 at 90° moves it to about (2,1). Each strip
					// receives the offset before its own width is added.
					leftOffset += trackMaterial.leftRoadShoulder[i].shoulderWidth * new Vector2(Mathf.Cos((float)Math.PI / 180f * angle), Mathf.Sin((float)Math.PI / 180f * angle));
					chunk.roadShoulderMeshGenerator.GenerateMesh(roadShoulderMeshBuilder[builderIndex++], trackPoints, trackMaterial, chunk, lastChunk);
				}
				for (int j = 0; j < trackMaterial.rightRoadShoulder.Length; j++)
				{
					float angle2 = trackMaterial.rightRoadShoulder[j].angle;
					chunk.roadShoulderMeshGenerator.SetRoadShoulderAttribute(false, rightOffset, j);
					rightOffset += trackMaterial.rightRoadShoulder[j].shoulderWidth * new Vector2(Mathf.Cos((float)Math.PI / 180f * angle2), Mathf.Sin((float)Math.PI / 180f * angle2));
					chunk.roadShoulderMeshGenerator.GenerateMesh(roadShoulderMeshBuilder[builderIndex++], trackPoints, trackMaterial, chunk, lastChunk);
				}
			}
			// Both the enum's default value and Empty count as no sidewall, and in that case the
			// object is hidden.
			if (chunk.sidewallMeshGenerator != null && chunk.sidewallMeshGenerator.type != default(SidewallMeshGeneratorType) && chunk.sidewallMeshGenerator.type != SidewallMeshGeneratorType.Empty)
			{
				InitSideWallComponents();
			}
			else if (sidewall != null)
			{
				sidewall.SetActive(false);
			}
			// The generator still runs when the sidewall object is hidden, but its output is only
			// assigned when the sidewall is active.
			if (chunk.sidewallMeshGenerator != null)
			{
				chunk.sidewallMeshGenerator.Offset(leftOffset, rightOffset);
				chunk.sidewallMeshGenerator.GenerateMesh(sidewallMeshBuilder, trackPoints, trackMaterial, chunk, lastChunk);
			}
			if (chunk.extraSidewallMeshGenerator != null && chunk.extraSidewallMeshGenerator.type != ExtraSidewallMeshGeneratorType.None)
			{
				InitExtraSidewallComponents();
				chunk.extraSidewallMeshGenerator.GenerateMesh(extraSidewallMeshBuilder, trackPoints, trackMaterial, chunk, lastChunk);
			}
			else if (extraSidewall != null)
			{
				extraSidewall.SetActive(false);
			}
		}
		// An empty builder gives the track a null mesh, which clears both the rendered and the
		// collision geometry from the last use.
		if (!meshBuilder.IsEmpty())
		{
			if (trackPoints.Length > 1)
			{
				// The first and last track point normals are passed to the builder before the mesh
				// is taken from it.
				meshBuilder.SetTrackNormalEndpoints(trackPoints[0].normal, trackPoints[trackPoints.Length - 1].normal);
			}
			trackMesh = meshBuilder.GetMesh();
			// The collider mesh is only refreshed for Special2 and is otherwise passed as null, so
			// the track mesh serves as its own collider.
			if (trackMaterial.type == TrackMaterialType.Special2)
			{
				colliderMesh = colliderMeshBuilder.GetMesh();
			}
			// Open-road materials render with otherMaterial instead of material.
			if (trackMaterial.isOpenRoadMaterial)
			{
				AddMesh(trackMesh, trackMaterial.otherMaterial, (trackMaterial.type == TrackMaterialType.Special2) ? colliderMesh : null);
			}
			else
			{
				AddMesh(trackMesh, trackMaterial.material, (trackMaterial.type == TrackMaterialType.Special2) ? colliderMesh : null);
			}
		}
		else if (trackMaterial.isOpenRoadMaterial)
		{
			AddMesh(null, trackMaterial.otherMaterial);
		}
		else
		{
			AddMesh(null, trackMaterial.material);
		}
		// Filters beyond the current strip count, or with an empty builder, get a null mesh. For
		// example, four filters left from an earlier material with four strips, used with a
		// material that now has three, leave the fourth showing nothing.
		if (roadShoulder != null && roadShoulder.activeSelf)
		{
			for (int k = 0; k < roadShoulderMeshFilter.Length; k++)
			{
				if (k < trackMaterial.leftRoadShoulder.Length + trackMaterial.rightRoadShoulder.Length && !roadShoulderMeshBuilder[k].IsEmpty())
				{
					roadShoulderMesh[k] = roadShoulderMeshBuilder[k].GetMesh();
					AddRoadShoulderMesh(roadShoulderMesh[k], trackMaterial.material, k);
				}
				else
				{
					AddRoadShoulderMesh(null, trackMaterial.material, k);
				}
			}
		}
		if (sidewall != null && sidewall.activeSelf)
		{
			if (!sidewallMeshBuilder.IsEmpty())
			{
				sidewallMesh = sidewallMeshBuilder.GetMesh();
				AddSidewallMesh(sidewallMesh, trackMaterial.material);
			}
			else
			{
				AddSidewallMesh(null, trackMaterial.material);
			}
		}
		// When the extra sidewall is missing or hidden, its filter is left untouched.
		if (!(extraSidewall != null) || !extraSidewall.activeSelf)
		{
			return;
		}
		if (!extraSidewallMeshBuilder.IsEmpty())
		{
			extraSidewallMesh = extraSidewallMeshBuilder.GetMesh();
			AddExtraSidewallMesh(extraSidewallMesh, trackMaterial.material);
		}
		else
		{
			AddExtraSidewallMesh(null, trackMaterial.material);
		}
	}

	/// <summary>
	/// Creates the track child with filter, renderer and collider on the first call only; later
	/// calls just reactivate it.
	/// </summary>
	private void InitTrackComponents(GameObject gameObject)
	{
		if (trackObj == null)
		{
			trackObj = new GameObject("Track");
			trackObj.transform.parent = gameObject.transform;
			trackObj.transform.localPosition = Vector3.zero;
			trackObj.transform.localRotation = Quaternion.identity;
			trackObj.transform.localScale = Vector3.one;
			trackMeshFilter = trackObj.AddComponent<MeshFilter>();
			trackMeshRenderer = trackObj.AddComponent<MeshRenderer>();
			trackObj.layer = LayerMask.NameToLayer("Ground");
			trackMeshRenderer.castShadows = false;
			trackMeshCollider = trackObj.AddComponent<MeshCollider>();
		}
		else
		{
			trackObj.SetActive(true);
		}
		// Reusing the previous Mesh means the builder rewrites the same object instead of
		// allocating a new one on each Init.
		if (trackMesh != null)
		{
			meshBuilder.ReuseMesh(trackMesh);
		}
		else
		{
			meshBuilder.CreateNewMesh();
		}
	}

	/// <summary>
	/// The per-instance filter, renderer and mesh arrays are sized by count only when the children
	/// are first created.
	/// </summary>
	private void InitRoadShoulderComponts(int count)
	{
		if (roadShoulder == null)
		{
			roadShoulder = new GameObject("RoadShoulder");
			roadShoulder.transform.parent = base.transform;
			roadShoulder.transform.localPosition = Vector3.zero;
			roadShoulder.transform.localRotation = Quaternion.identity;
			roadShoulder.transform.localScale = Vector3.one;
			roadShoulderMeshFilter = new MeshFilter[count];
			roadShoulderMeshRenderer = new MeshRenderer[count];
			// The shared builder array grows but never shrinks, and builders that already exist
			// are kept through the null-coalescing assignment.
			if (roadShoulderMeshBuilder == null || roadShoulderMeshBuilder.Length < count)
			{
				roadShoulderMeshBuilder = new MeshBuilder[count];
			}
			roadShoulderMesh = new Mesh[count];
			for (int i = 0; i < count; i++)
			{
				GameObject gameObject = new GameObject("RoadShoulder" + (i + 1));
				gameObject.transform.parent = roadShoulder.transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;
				roadShoulderMeshFilter[i] = gameObject.AddComponent<MeshFilter>();
				roadShoulderMeshRenderer[i] = gameObject.AddComponent<MeshRenderer>();
				roadShoulderMeshRenderer[i].castShadows = false;
				roadShoulderMeshBuilder[i] = roadShoulderMeshBuilder[i] ?? new MeshBuilder();
			}
		}
		else
		{
			roadShoulder.SetActive(true);
		}
		// Each call resets the first count builders, starting them from the stored mesh or from a
		// new one.
		for (int j = 0; j < count; j++)
		{
			if (roadShoulderMesh[j] != null)
			{
				roadShoulderMeshBuilder[j].ReuseMesh(roadShoulderMesh[j]);
			}
			else
			{
				roadShoulderMeshBuilder[j].CreateNewMesh();
			}
		}
	}

	/// <summary>
	/// Same create-or-reactivate and reuse pattern as the track, applied to the single sidewall
	/// child.
	/// </summary>
	private void InitSideWallComponents()
	{
		if (sidewall == null)
		{
			sidewall = new GameObject("Sidewall");
			sidewall.transform.parent = base.transform;
			sidewall.transform.localPosition = Vector3.zero;
			sidewall.transform.localRotation = Quaternion.identity;
			sidewallMeshFilter = sidewall.AddComponent<MeshFilter>();
			sidewallMeshRenderer = sidewall.AddComponent<MeshRenderer>();
			sidewallMeshRenderer.castShadows = false;
		}
		else
		{
			sidewall.SetActive(true);
		}
		if (sidewallMesh != null)
		{
			sidewallMeshBuilder.ReuseMesh(sidewallMesh);
		}
		else
		{
			sidewallMeshBuilder.CreateNewMesh();
		}
	}

	/// <summary>
	/// Same pattern again for the extra sidewall child.
	/// </summary>
	private void InitExtraSidewallComponents()
	{
		if (extraSidewall == null)
		{
			extraSidewall = new GameObject("Extra Sidewall");
			extraSidewall.transform.parent = base.transform;
			extraSidewall.transform.localPosition = Vector3.zero;
			extraSidewall.transform.localRotation = Quaternion.identity;
			extraSidewallMeshFilter = extraSidewall.AddComponent<MeshFilter>();
			extraSidewallMeshRenderer = extraSidewall.AddComponent<MeshRenderer>();
			extraSidewallMeshRenderer.castShadows = false;
		}
		else
		{
			extraSidewall.SetActive(true);
		}
		if (extraSidewallMesh != null)
		{
			extraSidewallMeshBuilder.ReuseMesh(extraSidewallMesh);
		}
		else
		{
			extraSidewallMeshBuilder.CreateNewMesh();
		}
	}

	/// <summary>
	/// The collider is cleared before being set, so a Mesh rewritten in place and assigned again as
	/// the same instance is still picked up. A null colliderMesh makes the visible mesh double as
	/// the collider.
	/// </summary>
	private void AddMesh(Mesh mesh, Material material, Mesh colliderMesh = null)
	{
		trackMeshFilter.sharedMesh = mesh;
		trackMeshRenderer.sharedMaterial = material;
		trackMeshCollider.sharedMesh = null;
		if (colliderMesh == null)
		{
			trackMeshCollider.sharedMesh = mesh;
		}
		else
		{
			trackMeshCollider.sharedMesh = colliderMesh;
		}
	}

	private void AddSidewallMesh(Mesh mesh, Material material)
	{
		sidewallMeshFilter.sharedMesh = mesh;
		sidewallMeshRenderer.sharedMaterial = material;
	}

	private void AddRoadShoulderMesh(Mesh mesh, Material material, int index)
	{
		roadShoulderMeshFilter[index].sharedMesh = mesh;
		roadShoulderMeshRenderer[index].sharedMaterial = material;
	}

	private void AddExtraSidewallMesh(Mesh mesh, Material material)
	{
		extraSidewallMeshFilter.sharedMesh = mesh;
		extraSidewallMeshRenderer.sharedMaterial = material;
	}

	/// <summary>
	/// Draws in this object's local space: the centre line in white, normals three units long in
	/// red, and waypoint cross-sections in blue, followed by the generated track point
	/// cross-sections in red.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		if (chunk == null)
		{
			return;
		}
		Gizmos.matrix = base.transform.localToWorldMatrix;
		for (int i = 0; i < chunk.interpolatedWaypoints.Length; i++)
		{
			TrackWaypoint trackWaypoint = chunk.interpolatedWaypoints[i];
			if (i + 1 < chunk.interpolatedWaypoints.Length)
			{
				TrackWaypoint trackWaypoint2 = chunk.interpolatedWaypoints[i + 1];
				Gizmos.color = Color.white;
				Gizmos.DrawLine(trackWaypoint.positionMiddle, trackWaypoint2.positionMiddle);
			}
			Gizmos.color = Color.red;
			Gizmos.DrawLine(trackWaypoint.positionMiddle, trackWaypoint.positionMiddle + trackWaypoint.normal * 3f);
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(trackWaypoint.positionLeft, trackWaypoint.positionSegmentLeft);
			Gizmos.DrawLine(trackWaypoint.positionSegmentLeft, trackWaypoint.positionSegmentRight);
			Gizmos.DrawLine(trackWaypoint.positionSegmentRight, trackWaypoint.positionRight);
		}
		for (int j = 0; j < trackPoints.Length; j++)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine(trackPoints[j].left, trackPoints[j].leftSegment);
			Gizmos.DrawLine(trackPoints[j].leftSegment, trackPoints[j].rightSegment);
			Gizmos.DrawLine(trackPoints[j].rightSegment, trackPoints[j].right);
		}
	}

	/// <summary>
	/// Destroys only the listed objects that are still alive, using Unity's bool conversion, and
	/// then empties the list. The generated track and side children are not touched.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < otherGameObjects.Count; i++)
		{
			if ((bool)otherGameObjects[i])
			{
				UnityEngine.Object.Destroy(otherGameObjects[i]);
			}
		}
		otherGameObjects.Clear();
	}

	/// <summary>
	/// Parenting makes the object move with the chunk and lets Clear destroy it later.
	/// </summary>
	public void AddGameObject(GameObject go)
	{
		go.transform.parent = base.transform;
		otherGameObjects.Add(go);
	}

	/// <summary>
	/// Needs a prior Init because trackObj is created there, and each call adds another GroundWave
	/// component.
	/// </summary>
	public void AddGroundWave(Camera mainCamera)
	{
		GroundWave groundWave = trackObj.AddComponent<GroundWave>();
		groundWave.SetMainCamera(mainCamera);
	}

	/// <summary>
	/// Does nothing until Init has set trackMaterial.
	/// </summary>
	public void Update()
	{
		if (trackMaterial != null)
		{
			trackMaterial.DynamicMaterial();
		}
	}
}
