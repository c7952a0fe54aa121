using UnityEngine;

public class ObliqueNear : MonoBehaviour {

	public Transform plane;

	/// <summary>
	/// Rewrites the third row so the near plane becomes clipPlane, given in camera space. q is the
	/// frustum corner opposite the plane.
	/// </summary>
	public Matrix4x4 CalculateObliqueMatrix (Matrix4x4 projection, Vector4 clipPlane)
	{
		Vector4 q = projection.inverse * new Vector4(
			Mathf.Sign(clipPlane.x),
			Mathf.Sign(clipPlane.y),
			1.0f,
			1.0f
			);
		// Scales the plane so that corner q maps to the far plane.
		Vector4 c = clipPlane * (2.0F / (Vector4.Dot (clipPlane, q)));
		// third row = clip plane - fourth row
		projection[2] = c.x - projection[3];
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];

		return projection;
	}

	public void OnPreCull ()
	{
		// this changes the projection matrix so that 
		// the near plane lines up with the specified plane
		// 
		// NOTE:
		// you might want to disable the parent gameobject's renderer to avoid
		// objects being culled.

		Matrix4x4 projection = camera.projectionMatrix;

		Matrix4x4 worldToCameraMatrix = camera.worldToCameraMatrix;
		
		Vector3 cameraSpacePlaneOrigin = worldToCameraMatrix.MultiplyPoint (plane.position);
		// The normal is always world down, so the plane transform's rotation is ignored and only
		// its position is used.
		Vector3 cameraSpacePlaneNormal = worldToCameraMatrix.MultiplyVector (-Vector3.up);
		cameraSpacePlaneNormal.Normalize ();
		Vector4 clipPlane = cameraSpacePlaneNormal;
		// w is set so that points on the plane give 0.
		clipPlane.w = -Vector3.Dot (cameraSpacePlaneNormal, cameraSpacePlaneOrigin);

		camera.projectionMatrix = CalculateObliqueMatrix (projection, clipPlane);
	}
}
