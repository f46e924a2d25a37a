/*
 * Drives the linked EnemyAnimSc by calling its PlayAnims once every frame.
 */
using UnityEngine;

public class EnemyFollow : MonoBehaviour {

    Transform Self;
    public humansState EnemyState;
    public EnemyAnimSc enemyAnim;


    void Start () {
        Self = transform;
	}
	
	void Update ()
    {
        enemyAnim.PlayAnims();
    }
}
