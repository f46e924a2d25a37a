/*
 * Plain data holder grouping a default object, a model object and a sprite.
 */
using UnityEngine;

public class ModelInfoItem
{
    public GameObject defaultObj;
    public GameObject modelObj;
    public Sprite spriteObj;

}
