/*
 * Plays anims in an endless weighted-random chain, with p as each clip's relative weight, queuing
 * a new pick whenever the current clip's length has elapsed.
 */
using UnityEngine;

public class RandomAnimation : MonoBehaviour {
	public AnimationClip[] anims;
	public int[] p;
	float upTime = 0;
	AnimationClip curAnim;
	Animation ani;
	int totalP = 0;

	void Start () {
		for (int i = 0; i < p.Length; i++) {
			totalP += p[i];
		}
		curAnim = anims[GetNextAnimId()];
		ani = GetComponent<Animation>();
		ani.Play(curAnim.name);
	}

	void Update () {
		upTime += Time.deltaTime;
		if (upTime > ani[curAnim.name].length)
		{
			upTime = 0;
			curAnim = anims[GetNextAnimId()];
			ani.PlayQueued(curAnim.name);
		}
	}

	int GetNextAnimId(){
		// A whole percent from 0 to 99 scaled by the weight total: weights 1 and 3 give 0 to 3.96.
		float rn = Random.Range(0, 100) * 0.01f * totalP;
		float sc = 0;
		for (int i = 0; i < p.Length; i++) {
			if(rn > sc && rn < sc+p[i]){
				return i;
			}
			sc += p[i];
		}
		return 0;
	}
}
