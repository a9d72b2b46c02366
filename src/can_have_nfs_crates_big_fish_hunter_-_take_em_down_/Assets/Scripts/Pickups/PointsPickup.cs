using UnityEngine;

// Declared with the members its callers use; issue 4 fills it.
public class PointsPickup : Pickup
{
}
