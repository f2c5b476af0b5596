/*
 * Moves the material's alpha each frame toward 1 after fadeOut or toward 0 after fadeIn, so a full
 * swing takes fadeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class FadeInOut : MonoBehaviour {

	public float fadeTime = 0.2f;
	private float target;

	public virtual void fadeOut ()
	{
		target = 1;
	}

	public virtual void fadeIn ()
	{
		target = 0;
	}

	public virtual void Update ()
	{
		Color c = renderer.material.color;
		c.a = Mathf.MoveTowards(c.a, target, Time.deltaTime / fadeTime);
		renderer.material.color = c;
	}

}
