/*
 * Extension method that reports whether a BoxCollider's world-space bounds intersect the given
 * camera's view frustum.
 */
using UnityEngine;

public static class RendererExtensions
{
   public static bool IsVisibleFrom(this BoxCollider collider, Camera camera)
   {
       Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
       return GeometryUtility.TestPlanesAABB(planes, collider.bounds);
   }
}
