/*
 * Defines the abstract hooks for cutscene animation objects: setup, enter, stay, leave and kill.
 * Destroying the component calls OnKill.
 */
using UnityEngine;

public abstract class CutsceneAnimationBase : iMonoBehaviour
{
	public AnimationCurve curveX;
	public AnimationCurve curveY;
	public AnimationCurve curveZ;

	public abstract void OnSetup(object data);
	public abstract void OnStartAnimation(float offset, Vector3 curve);
	public abstract void OnStay();
	public abstract void OnLeaveAnimation(float offset);
	public abstract void OnKill();

	public virtual void OnBackPress()
	{

	}

	private void OnDestroy()
	{
		OnKill();
	}
}
