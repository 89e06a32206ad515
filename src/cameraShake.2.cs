using UnityEngine;

public class cameraShake : MonoBehaviour
{
	//Transform of the camera to shake. Grabs the gameObject's transform
	//if null.
	public Transform camTransform;
	
	// How long the object should shake for.
	public float shakeDuration = 0f;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	private float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	
	private float prevDuration = 0f;
	public void Start()
	{

	}
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = transform;
		}
	}
	/// <summary>
	/// Durations add up, so a second call while shaking extends the shake; the intensity is
	/// replaced, not added.
	/// </summary>
	public void doShakeCamera(float duration,float intensity)
	{
		shakeDuration += duration;
		shakeAmount = intensity;
		prevDuration = shakeDuration;


	}
	public bool isDone()
	{
		return  shakeDuration <= 0f;
	}
	void Update()
	{
		if (shakeDuration > 0)
		{
			// The shake jitters around a fixed local rest point of (0, 1.7, 0), so any other local
			// offset on this transform is overwritten every frame.
			camTransform.localPosition = new Vector3(0f , 1.7f, 0f)+ Random.insideUnitSphere * shakeAmount;
			
			shakeDuration -= (Time.deltaTime * decreaseFactor);
		}
		else
		{
			// Clamping to zero keeps isDone true and snaps the camera back to the rest point.
			shakeDuration = 0f;
			camTransform.localPosition = new Vector3(0, 1.7f, 0);
		}
	}
}
