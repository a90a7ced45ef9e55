using UnityEngine;

/// <summary>
/// Chase camera that follows behind and above the target, with a fixed downward pitch.
/// </summary>
public class MotorCamera : MonoBehaviour {
	
	/// <summary>
	/// The target.
	/// </summary>
	public Transform target;
	
	/// <summary>
	/// The speed of dampening.
	/// </summary>
	private float dampTime;
	
	/// <summary>
	/// The default zoom factor.
	/// </summary>
	private float zoom;

	private float m_fDefaultZoom;
	private float m_fAngleX;
	
	/// <summary>
	/// The current dampening velocity.
	/// </summary>
	private float velocity = 0.1f;
	
	void Start () {
		
		dampTime = 0.3f;
		zoom = 1.2f;
		m_fDefaultZoom = 1.3f;
		m_fAngleX = 26.0f;
		
	}	
	
	void Update () {
			
		if (null == target) {
			return;
		}
		
		// Clamp of the constant 60 within 60 to 75 always yields 60.
		camera.fieldOfView = Mathf.Clamp(60f, 60f, 75f);//控制摄像机FOV 设置 60
		
		// Only yaw is smoothed, over about 0.3 seconds; velocity carries the damping state between
		// frames.
		float yAngle = Mathf.SmoothDampAngle(
			transform.eulerAngles.y,
			target.eulerAngles.y,
			ref velocity,
			dampTime
			);

		
		Vector3 position = target.position;
		position += Quaternion.Euler(m_fAngleX, yAngle, 0) * new Vector3(0, 0, -zoom);
		
		transform.eulerAngles=new Vector3(m_fAngleX,yAngle,0);
		
		Vector3 vector = transform.rotation*-Vector3.forward;
		// Places the camera 3.3 units back along its view direction and 1.3 units above the
		// target.
		transform.position = target.position+new Vector3(0,m_fDefaultZoom,0)+(vector*3.3f);

	}
	
}
