/*
 * Scales a transform so it covers a camera's view, with a small margin.
 */
using UnityEngine;

namespace Synobex{
	internal class HelperScreen
	{
		const float nudge = 1.02f;

		internal static void ScaleToScreenPerspective(Transform myTransform, Camera myCamera){

			var distance = myCamera.nearClipPlane + 5f;
			myTransform.position = myCamera.transform.position + myCamera.transform.forward * distance;

			// This is the visible height at a plane 5 units past the near clip: fov 60 and near
			// 0.3 give 2 * tan 30 * 5.3, about 6.12. The width assumes 16:9, and x is negated,
			// mirroring the plane.
			var FOV = Mathf.Tan(myCamera.fieldOfView* Mathf.Deg2Rad * 0.5f) * distance * 2f;
			var sx = FOV * nudge * (16f/9f);
			var sy = FOV * nudge;
			myTransform.localScale = new Vector3(-sx, sy, 1f);
		}
		
		internal static void ScaleToScreenOrtho(Transform myTransform, Camera myCamera )
		{

			
			var rtWidth		  = myCamera.pixelWidth;
			var rtHeight       = myCamera.pixelHeight;

			var kPlaneBoundsScale = 1.01f;
			
			// For ortho, height is twice orthographicSize and width follows the pixel aspect, each
			// padded by 1.01.
			var h = myCamera.orthographicSize * 2.0f * kPlaneBoundsScale;
			var w = h * rtWidth / rtHeight * kPlaneBoundsScale;
			
			var scale = new Vector3(w, h, 1.0f);
			myTransform.localScale = scale;
		}
	}

}
