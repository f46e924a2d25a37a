/*
 * Empty subclass; all behaviour comes from DefaultDataSerializableFactory<ShakeCameraTriggerData>.
 */
using UnityEngine;


public class ShakeCameraTriggerDataFactory : DefaultDataSerializableFactory<ShakeCameraTriggerData>
{

}
