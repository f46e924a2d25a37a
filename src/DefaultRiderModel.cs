/*
 * Shows a rider's icon in a sprite renderer: BindPet records the id and builds a centre-pivot
 * sprite from a texture under "petegg/" in Resources, using a gift image for ids below the first
 * rider id.
 */
using UnityEngine;

public class DefaultRiderModel : MonoBehaviour {
    public GameObject rlLogo;
    public SpriteRenderer spLogo;
    public int riderId;

    /// <summary>
    /// Points rlLogo at the renderer's own object, replacing any value set in the inspector.
    /// </summary>
    void Awake() {
        rlLogo = spLogo.gameObject;
    }

    public virtual void BindPet(int riderId) {
        this.riderId = riderId;
        Sprite sp = null;
        // Rider ids are offset from ItemID.Rider, so an id equal to ItemID.Rider loads
        // "petegg/rider_1".
        if(riderId >= (int)ItemID.Rider) {
            Item item = ItemManager.instance.GetItem(riderId);
            Texture2D texture = (Texture2D)Resources.Load("petegg/rider_" + (riderId + 1 - (int)ItemID.Rider));
            sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        else {
            Texture2D texture = (Texture2D)Resources.Load("petegg/riderGift");
            sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        spLogo.sprite = sp;
    }

}
