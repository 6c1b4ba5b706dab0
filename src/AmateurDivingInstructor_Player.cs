using UnityEngine;
using System.Collections;

/// <summary>
/// The diver: shrinks out of sight once the round has ended and gets its scene scale back on reset.
/// </summary>
public class AmateurDivingInstructor_Player : AmateurDivingInstructor_Common
{
	// Scale units lost per second while disappearing
	private const float DISAPPEAR_SPEED = 1f;

	private Vector3 OriginalScale;
	private bool FlagOriginalScale;

	private void Start()
	{
		SetStart();
	}

	private void Update()
	{
		SetGameObjects();
	}

	/// <summary>
	/// Called every frame after the round has ended; each call takes the scale a step closer to zero.
	/// </summary>
	public void SetPlayerDisappear()
	{
		SetOriginalScale();
		transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.zero, DISAPPEAR_SPEED * Time.deltaTime);
	}

	public override void SetReset()
	{
		base.SetReset();

		// The first reset runs from Start, so the scale is recorded before anything has shrunk it.
		SetOriginalScale();
		transform.localScale = OriginalScale;
	}

	private void SetOriginalScale()
	{
		if(!FlagOriginalScale)
		{
			OriginalScale = transform.localScale;
			FlagOriginalScale = true;
		}
	}
}
