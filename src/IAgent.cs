/*
 * Base type for agents exposing an object map, a collision grid and a start position; start does
 * nothing unless overridden.
 */
using UnityEngine;
using modernhall;

public abstract class IAgent{

	protected IAgent(){}

	public virtual void start(){}
	public abstract void returnOnStart ();
	public abstract IObjectMap getObjectMap ();
	public abstract ICollisionNet getCollisionNet ();
	public abstract void destroy ();
	public abstract Vector2 getStartPosition ();
}
