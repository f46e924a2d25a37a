/*
 * Debug overlay that counts, per prefab index, how many objects of one chosen SpawnType were shown
 * and how many were hit, then draws them as a table in OnGUI. DrawSpawnAddShow sizes the arrays
 * and captures names from the first prefab array it receives. DrawSpawnAddHit counts only after
 * that. Rows cover indices from drawSpawnListIndMin to drawSpawnListIndMax, below a header row.
 */
using UnityEngine;

public class SpawnManagerLog : MonoBehaviour {

	public static SpawnManagerLog instance;
	
	[HowinInspectorLabel("是否绘制")][HowinInspectorTag("数量统计")]public bool isDrawSpawn = true;
	[HowinInspectorLabel("单个文本区域")]public Rect drawSpawnRect = new Rect(0, 0, 50, 20);
	[HowinInspectorLabel("类型")]public SpawnType drawSpawnType = SpawnType.收集物;
	[HowinInspectorLabel("统计最小ID")]public int drawSpawnListIndMin = 0;
	[HowinInspectorLabel("统计最大ID")]public int drawSpawnListIndMax = 999;
	[HowinInspectorLabel("字体大小")]public int drawSpawnFontSize = 12;
	[HowinInspectorLabel("字体颜色")]public Color drawSpawnFontColor = Color.red;
	private int count = 0;
	private Rect drawRect = new Rect();
	
	public int[] drawSpawnShowList;
	public int[] drawSpawnHitList;
	public string[] drawSpawnNameList;
	
	void Awake()
	{
		instance = this;
		
	}
	
	void OnGUI () 
	{
		DrawSpawn();
	}
	
	public void DrawSpawnAddShow(SpawnType typeVal, GameObject[] arrVal, int indVal){
		if(!isDrawSpawn)return;
		if(typeVal != drawSpawnType)return;
		// Arrays are sized from the first call's arrVal; later calls reuse them.
		if(drawSpawnShowList==null || drawSpawnShowList.Length==0 ){
			drawSpawnShowList = new int[arrVal.Length];
			drawSpawnHitList = new int[arrVal.Length];
			drawSpawnNameList = new string[arrVal.Length];
			for(int i=0; i<arrVal.Length; i++){
				// Null prefab entries are listed under the name "NULL".
				drawSpawnNameList[i] = arrVal[i]!=null? arrVal[i].name : "NULL";
			}
		}
		drawSpawnShowList[indVal]++;
	}
	public void DrawSpawnAddHit(SpawnType typeVal, int indVal){
		if(!isDrawSpawn)return;
		if(typeVal != drawSpawnType)return;
		// Hits before any show call are ignored, since the arrays don't exist yet.
		if(drawSpawnShowList==null || drawSpawnShowList.Length==0 )return;
		drawSpawnHitList[indVal]++;
	}
	
	private void DrawSpawn()
	{
		GUI.skin.label.fontSize = drawSpawnFontSize;
		GUI.skin.label.normal.textColor = drawSpawnFontColor;
		// count is the row index; the header takes row 0, so item rows start at 1.
		count = 0;
		DrawSpawnItem("名字", "接取", "总数");
		if(drawSpawnShowList == null)return;
		for (int i = 0; i < drawSpawnShowList.Length; i++)
		{
			if(drawSpawnListIndMin<=i && i<=drawSpawnListIndMax){
				count++;
				DrawSpawnItem(drawSpawnNameList[i].ToString(),  drawSpawnHitList[i].ToString(), drawSpawnShowList[i].ToString());
			}
		}

	}
	
	private void DrawSpawnItem(string textStr1, string textStr2, string textStr3){
		drawRect.Set(drawSpawnRect.x,drawSpawnRect.y,drawSpawnRect.width,drawSpawnRect.height);
		// Each row is offset by one cell height; for example, row 2 with the default 20-high cell
		// sits at y 40.
		drawRect.y = drawSpawnRect.y + drawSpawnRect.height * count;
		
		drawRect.x = drawSpawnRect.x;
		GUI.Label(drawRect, textStr1);//长文本
		// The three columns sit one cell width apart: name, hits, then shows.
		drawRect.x = drawSpawnRect.x+drawSpawnRect.width * 1;
		GUI.Label(drawRect, textStr2);
		drawRect.x = drawSpawnRect.x+drawSpawnRect.width * 2;
		GUI.Label(drawRect, textStr3);
	}
	
}
