/*
 * Adds typed wrappers over Unity's name-based Invoke calls, plus small GameObject, Transform and
 * bool helpers.
 */
using System;
using UnityEngine;

public static class Extensions
{
	public static void Invoke(this MonoBehaviour behaviour, Action action, float time)
	{
		// Unity finds the method by name on this behaviour, so the action must be a parameterless
		// method of it.
		behaviour.Invoke(action.Method.Name, time);
	}

	public static void CancelInvoke(this MonoBehaviour behaviour, Action action)
	{
		behaviour.CancelInvoke(action.Method.Name);
	}

	public static void Reinvoke(this MonoBehaviour behaviour, Action action, float time)
	{
		// Cancelling first leaves at most one pending call.
		behaviour.CancelInvoke(action);
		behaviour.Invoke(action, time);
	}

	public static void InvokeRepeating(this MonoBehaviour behaviour, Action action, float time, float repeatRate)
	{
		behaviour.InvokeRepeating(action.Method.Name, time, repeatRate);
	}

	public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
	{
		T component = gameObject.GetComponent<T>();
		// The existing component is returned when present, so repeated calls never add a second
		// one.
		return component ? component : gameObject.AddComponent<T>();
	}

	public static void SetLocalPositionX(this Transform transform, float x)
	{
		// localPosition is a copied struct, so it is changed and then assigned back.
		Vector3 position = transform.localPosition;
		position.x = x;
		transform.localPosition = position;
	}

	public static void SetLocalPositionY(this Transform transform, float y)
	{
		Vector3 position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}

	public static string ToYesNoString(this bool value)
	{
		return value ? "YES" : "NO";
	}
}
