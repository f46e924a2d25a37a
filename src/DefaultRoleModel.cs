/*
 * Shows a role's icon: BindRole records the id and builds a centre-pivot sprite from a Resources
 * texture chosen by role id and skin, or a gift image for ids below the first role id.
 */
using UnityEngine;

public class DefaultRoleModel : MonoBehaviour {
    public GameObject rlLogo;
    public SpriteRenderer spLogo;
    public int roleId;

    void Awake() {
        rlLogo = spLogo.gameObject;
    }

    public virtual void BindRole(int roleId,int skinIndex) {
        this.roleId = roleId;
        Sprite sp = null;
        if(roleId >= (int)ItemID.Role) {
            Item item = ItemManager.instance.GetItem(roleId);
            // The skin index is appended as text, not added: roleId equal to ItemID.Role with
            // skinIndex 2 loads "petegg/role_12".
            Texture2D texture = (Texture2D)Resources.Load("petegg/role_" + (roleId + 1 - (int)ItemID.Role)+skinIndex);
            sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        else {
            Texture2D texture = (Texture2D)Resources.Load("petegg/roleGift");
            sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        spLogo.sprite = sp;
    }

}
