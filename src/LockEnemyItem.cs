/*
 * Keeps a UI marker over an enemy's screen position for up to MaxTime seconds, then destroys it.
 * Init must run first. The marker also removes itself when the enemy is gone or inactive, has no
 * UISliderBlood, or its blood value differs from the one read in Init.
 */
using UnityEngine;

public class LockEnemyItem : MonoBehaviour
{
    public float MaxTime = 5f;
    public Vector3 Offset;
    Transform enemy;
    private bool isInited = false;
    RectTransform rectTrams;
    Vector2 CanvasSize;
    UISliderBlood blood;
    float bloodValue;
    private float _curTime;


    public void Init(Transform t)
    {
        CanvasSize = GameUI.instance.transform.GetComponent<RectTransform>().sizeDelta;
        rectTrams = (RectTransform)transform;
        enemy = t;
        blood = enemy.GetComponentInChildren<UISliderBlood>();
        _curTime = MaxTime;
        isInited = true;
        if (blood == null)
        {
            Destroyself();
        }
        else
            bloodValue = blood.getValue();
    }
    public void Update()
    {
        if (!isInited)
            return;
        _curTime -= Time.deltaTime;
        if (enemy != null)
        {
            // Any change to the blood value from the one read in Init, such as a hit, ends the
            // marker.
            if (!enemy.gameObject.activeInHierarchy || blood == null || blood.getValue() != bloodValue)
            {
                Destroyself();
                return;
            }

            Vector2 Pos = Camera.main.WorldToViewportPoint(enemy.position + Offset);
            // Viewport coordinates from 0 to 1 are scaled by the canvas size, so (0.5, 0.25) on a
            // 1920x1080 canvas gives (960, 270).
            rectTrams.anchoredPosition = new Vector2(Pos.x * CanvasSize.x, Pos.y * CanvasSize.y);
            if (_curTime < 0)
            {
                Destroyself();
            }
        }
        else
        {
            Destroyself();
        }
    }
    void Destroyself()
    {
        Destroy(gameObject);
    }
}
