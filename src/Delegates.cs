/*
 * Declares global delegate types for callbacks: parameterless, single float, int or bool passed by
 * reference, pairs of ints or floats, Transform arguments, and predicates or mappers returning
 * bool or float.
 */
using UnityEngine;

public delegate void VoidDelegate();
/// <summary>
/// The ref variants let each handler change the caller's variable in place, so later handlers see
/// earlier changes.
/// </summary>
public delegate void VoidDelegateRefFloat(ref float a);
public delegate void VoidDelegateRefInt(ref int a);
public delegate void VoidDelegateRefBool(ref bool b);
public delegate void VoidDelegateF(float a);
public delegate void VoidDelegateIntInt(int a, int b);
public delegate void VoidDelegateT(Transform t);
public delegate void VoidDelegateFF(float a, float b);
public delegate void VoidDelegateIntIntV3(int a, int b, Vector3 c);
public delegate float FloatDelegateFloat(float a);
public delegate bool BoolDelegateT(Transform t);
public delegate bool IntDelegateT(Transform t);
public delegate bool BoolDelegate();
public delegate bool IntDelegate();
