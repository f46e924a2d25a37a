/*
 * Sets the render queue of the attached renderer's shared material to renderQueueBase and logs it.
 * This happens once at Start when autoPlay is on, after which the component is disabled, or
 * through the inspector buttons named SetQueue and GetQueue.
 */
using UnityEngine;

public class DortanorRenderQueue : MonoBehaviour 
{
	[DortanorInspectorLabel("绘制顺序")]
	public int renderQueueBase = 3000;

	[DortanorInspectorButton("查看", "GetQueue")]
	[DortanorInspectorButton("设置", "SetQueue")]
	[DortanorInspectorLabel("自动设置")]
	public bool autoPlay = true;

	void Start () 
	{
		if (autoPlay)
		{
			SetQueue();

			enabled = false;
		}
	}

	void SetQueue()
	{
		Material mat = GetMaterial();

		if (mat)
		{
			mat.renderQueue = renderQueueBase;
			DortanorLog.Log("当前序列" , mat.renderQueue);
		}
	}

	void GetQueue()
	{
		Material mat = GetMaterial();

		if (mat)
		{
			DortanorLog.Log("当前序列" , mat.renderQueue);
		}
	}

	Material GetMaterial()
	{
		Renderer ren = GetComponent<Renderer>();
		if (ren == null)
		{

			DortanorLog.Error("当前对象找不到 渲染对象");
			return null;
		}

		// sharedMaterial is the material asset itself, so the new queue applies to every renderer
		// that uses it.
		Material mat = ren.sharedMaterial;
		if (mat == null)
		{
			DortanorLog.Error("当前对象找不到 材质球");
		}

		return mat;
	}
}
