/*
 * Both empty factories inherit all their behaviour from DefaultDataSerializableFactory for their
 * types.
 */
using UnityEngine;


public class PlebDataFactory : DefaultDataSerializableFactory<PlebData>
{

}

public class PlebDataPickupVOFactory : DefaultDataSerializableFactory<PlebDataPickupVO>
{

}
