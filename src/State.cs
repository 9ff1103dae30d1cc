/*
 * Base state component: virtual enter and exit hooks and a typed owner reference.
 */
using UnityEngine;

public class State<T> : MonoBehaviour
{
	private T mOwner;

	public virtual void OnEnter() { }
	public virtual void OnExit() { }
	public T Owner { set { mOwner = value; } get { return mOwner; } }
}
