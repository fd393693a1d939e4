/*
 * Each call shifts one property of myT by velocity times the frame time, then adds acceleration to
 * velocity; all five methods share that velocity.
 */
using UnityEngine;

public class AniOnce_Accelerate : AniOne
{
	public	Vector3	velocity;
	public	Vector3	acceleration;

	public void UpdatePosition ()
	{
		myT.position	+=	velocity	*	Time.deltaTime;
		// Velocity changes after the move, so each frame steps at the previous frame's speed.
		velocity		+=	acceleration	*	Time.deltaTime;
	}
	
	public void UpdateLocalPosition ()
	{
		myT.localPosition	+=	velocity	*	Time.deltaTime;
		velocity			+=	acceleration	*	Time.deltaTime;
	}
	
	public void UpdateScale ()
	{
		myT.localScale		+=	velocity	*	Time.deltaTime;
		velocity			+=	acceleration	*	Time.deltaTime;
	}
	
	public void UpdateRotate ()
	{	
		myT.eulerAngles		+=	velocity	*	Time.deltaTime;
		velocity			+=	acceleration	*	Time.deltaTime;
	}
	
	public void UpdateLocalRotate ()
	{	
		myT.localEulerAngles	+=	velocity	*	Time.deltaTime;
		velocity			+=	acceleration	*	Time.deltaTime;
	}
}
