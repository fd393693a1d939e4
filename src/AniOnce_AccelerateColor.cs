/*
 * Each call shifts myMat's color by velocity times frame time, then grows velocity.
 */
using UnityEngine;

public class AniOnce_AccelerateColor : AniOne
{
	public	Color	velocity;
	public	Color	acceleration;
	public	Material myMat;
	
	public void UpdateColor ()
	{
		myMat.color			+=	velocity	*	Time.deltaTime;
		velocity			+=	acceleration	*	Time.deltaTime;
	}
}
