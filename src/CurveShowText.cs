/*
 * Lays the Text elements along a circular arc of radius PRadius spanning PAngle degrees, once on
 * Awake or from the context menu. Nothing is placed when there are three or fewer elements.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurveShowText : MonoBehaviour {
	public Text[] PTextAtom;
	public float PRadius;
	public float PAngle;
	
	public void Awake()
	{
		RefreshAtom();
	}
	/// <summary>
	/// Refreshs the atom.应该一次算出PAngle/PTextAtom.Length度之内的坐标
	/// </summary>
    [ContextMenu("RefreshAtom")]
	private void  RefreshAtom()
	{
		
		float tHalfP =  PAngle/2;//一半的角度--表示左边的偏移角度
		float tCurP = 90-tHalfP;//当前开始的角度按坐标系度数
		
		// Angle step between neighbours: with PAngle 60 and five texts it is 60 / 4 = 15 degrees,
		// so the angles run from 60 to 120.
		float tPerDet = PAngle/(PTextAtom.Length - 1);//两个之间的弧度
		
		float baseDetY = PRadius*Mathf.Cos(tHalfP/180*Mathf.PI);//默认弧形的最低位置

		if(PTextAtom.Length > 3)
		   {
			for(int i = 0 ; i<PTextAtom.Length; i++)
			{
				Text atomText = PTextAtom[i];

				// The first and last texts are offset left or right by PRadius*sin(half angle)
				// from this object's own local position, instead of using the arc formula.
				if(i == 0)
				{
					float detX = PRadius*Mathf.Sin( tHalfP/180*Mathf.PI);
					Vector3 pos = new Vector3(this.transform.localPosition.x - detX,this.transform.localPosition.y , this.transform.localPosition.z);
					atomText.transform.localPosition = pos;
					continue;
				}
				if(i == PTextAtom.Length - 1)
				{

					float detX = PRadius*Mathf.Sin( tHalfP/180*Mathf.PI);
					Vector3 pos = new Vector3(this.transform.localPosition.x + detX,this.transform.localPosition.y , this.transform.localPosition.z);
					atomText.transform.localPosition = pos;
					continue;
				}

				// With R 100 and PAngle 60, baseDetY is about 86.6, so the middle text at 90
				// degrees lands at x 0, y -(100 - 86.6) = -13.4, below the ends.
				Vector3 pos2 = new Vector3(-PRadius* Mathf.Cos((tCurP + tPerDet*i)/180*Mathf.PI) , -( PRadius* Mathf.Sin((tCurP + tPerDet*i)/180*Mathf.PI) - baseDetY),0);

                atomText.transform.localPosition = pos2;
                Debug.Log("i=0--------:"+i +"    ----:---: "+pos2);

			}
		}
	}
}
