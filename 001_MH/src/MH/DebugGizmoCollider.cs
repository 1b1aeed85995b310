/*
 * Draws a solid gizmo over the object's box or sphere collider; other collider types draw nothing.
 */
using UnityEngine;

namespace MH
{
	public class DebugGizmoCollider : MonoBehaviour 
	{
		[SerializeField]
		Color _color = Color.green;

		void OnDrawGizmos()
		{
			Gizmos.color = _color;
			if(collider is BoxCollider)
			{
				// With the object's matrix, the box follows its rotation and scale.
				Gizmos.matrix = transform.localToWorldMatrix;
				var col = (BoxCollider)collider;
				Gizmos.DrawCube(Vector3.zero + col.center, col.size);
			}
			else if(collider is SphereCollider)
			{

				Gizmos.DrawSphere(collider.bounds.center, ((SphereCollider)collider).radius);
			}
		}
	}
}
