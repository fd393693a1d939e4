/*
 * Calls Watchdog.ReadTimer("landing") and SetTimer("gameplay") on Awake, then removes only this
 * component.
 */
using UnityEngine;

public class TestLoadingBegin : MonoBehaviour
{
	void Awake()
	{
		Watchdog.ReadTimer("landing");
		Watchdog.SetTimer("gameplay");
		Destroy(this);
	}
}
