using UnityEngine;

public class ExtensionOP
{
	/// <summary>
	/// Returns the hit object, or null when nothing on the given layers lies within the given
	/// distance.
	/// </summary>
	public static GameObject Raycast (Camera camera, Vector3 point, LayerMask layerMask, float distance = float.MaxValue)
	{
		Ray ray = camera.ScreenPointToRay (point);
		RaycastHit hit;
		bool isCollider = Physics.Raycast (ray, out hit, distance, layerMask);
		return isCollider ? hit.transform.gameObject : null;
	}

	public static bool RaycastHit (Camera camera, Vector3 point, out RaycastHit hit, LayerMask layerMask, float distance = float.MaxValue)
	{
		Ray ray = camera.ScreenPointToRay (point);
		return Physics.Raycast (ray, out hit, distance, layerMask);
	}

	public static OpEventListen CreateOPEventListen ()
	{
		GameObject eventObj = new GameObject ("OPEventListen");
		return eventObj.AddComponent<OpEventListen> ();
	}
	/// <summary>
	/// 取3D世界Position 用于dotween
	/// </summary>
	/// <returns>The by3 d world position.</returns>
	/// <param name="mainCamera">Main camera.</param>
	/// <param name="camera2D">2D camera.</param>
	/// <param name="position">Position.</param>
	public static Vector3 PositionBy3DWorldPosition (Camera mainCamera, Camera camera2D, Vector3 position)
	{
		// Projects a world point through the main camera to the screen, then back through the 2D
		// camera; z is set to zero so the point lies on the UI plane.
		Vector3 screenPos = mainCamera.WorldToScreenPoint (position);
		Vector3 worldPos = camera2D.ScreenToWorldPoint (screenPos);
		return new Vector3 (worldPos.x, worldPos.y, 0f);
	}

	/// <summary>
	/// 通过屏幕坐标与摄像机矩阵得出按屏幕坐标的3d世界坐标
	/// </summary>
	/// <returns>The by screen point.</returns>
	/// <param name="camera">Camera.</param>
	/// <param name="point">Point.</param>
	public static Vector3 PositionByScreenPoint (Camera camera, Vector3 referencePos, Vector3 point)
	{
		// The depth comes from the reference position, pushed 200 units further out from the
		// camera.
		float distance = camera.WorldToScreenPoint (referencePos).z;
		distance += 200;
		return camera.ScreenToWorldPoint (new Vector3 (point.x, point.y, distance));
	}
	/// <summary>
	/// 修改摄像机坐标到位移范围位置
	/// </summary>
	/// <returns>The camera.</returns>
	/// <param name="cameraPos">Camera position.</param>
	/// <param name="topLeftPos">Top left position.</param>
	/// <param name="bottomRightPos">Bottom right position.</param>
	public static Vector3 LimitCamera (Vector3 cameraPos, Vector3 topLeftPos, Vector3 bottomRightPos)
	{
		// Clamps x and z to the given rectangle and keeps y. x runs from the top left to the
		// bottom right, while z runs from the bottom right up to the top left.
		return new Vector3 (Mathf.Clamp (cameraPos.x, topLeftPos.x, bottomRightPos.x),
			cameraPos.y,
			Mathf.Clamp (cameraPos.z, bottomRightPos.z, topLeftPos.z));
	}


	/// <summary>
	/// 计算 由坐标生成的 方向欧拉角
	/// </summary>
	/// <returns>The quaternion.</returns>
	/// <param name="target">Target.</param>
	/// <param name="center">Center.</param>
	static Quaternion MathQuaternion (Vector3 target, Vector3 center)
	{
		Vector3 dir = target - center;
		return Quaternion.LookRotation (dir);
	}

	/// <summary>
	/// 数学向量计算3d屏幕坐标
	/// </summary>
	/// <returns>The position by point.</returns>
	/// <param name="camera">Camera.</param>
	/// <param name="referencePos">Reference position.</param>
	/// <param name="point">Point.</param>
	public static Vector3 MathPositionByPoint (Camera camera, Vector3 referencePos, Vector3 point)
	{
		Vector3 newPoint = PositionByScreenPoint (camera, referencePos, point);
		return MathPoint (camera.transform.position, MathQuaternion (newPoint, camera.transform.position), referencePos);
	}

	/// <summary>
	/// 根据角度求一定距离的点
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="angle">Angle.</param>
	static Vector3 MathPoint (Vector3 pos, Quaternion angle, Vector3 referencePos)
	{
		// rotationAngle is the pitch of the look rotation, found by comparing it with the same
		// rotation with its x angle set to zero.
		Quaternion newQuater = Quaternion.Euler (0, angle.eulerAngles.y, angle.eulerAngles.z);
		float rotationAngle = Quaternion.Angle (newQuater, angle);
		Vector3 verticalPoint = new Vector3 (pos.x, referencePos.y, pos.z);
		float height = Vector3.Distance (pos, verticalPoint);
		// The hypotenuse is the vertical drop divided by the sine of the pitch. E.g. a height
		// difference of 10 at 30 degrees gives 10 / 0.5 = 20 units along the view ray.
		float hypotenuse = height / Mathf.Sin (rotationAngle * Mathf.Deg2Rad);
		return angle * (new Vector3 (0, 0, hypotenuse)) + pos;
	}
	//	Angle = angle of angle A
	//	Opposite = length of line a (side opposite to Angle)
	//	Neighboring = first side of Angle (right angle)
	//	Hypotenuse = second side of Angle
	//	sin(A) = opposite/hypotenuse
	//	cos(A) = neighboring/hypotenuse	
}
