using UnityEngine;
using SimpleJSON;

public class IceSkatingTuxedo_Target: IceSkatingTuxedo_Common {
	//from Player
	private GameObject MyPlayer;
	// Use this for initialization
	void Start () {
		SetStart();
	}
	// Update is called once per frame
	void Update () {
		SetGameObjects();
	}

	public override void SetReset()
	{
		base.SetReset();
		StopAllCoroutines();
	}
	/// <summary>
	/// When the player touches a spawned target (a clone, not the template), the player is stopped
	/// and the hit is handed to the camera script.
	/// </summary>
	void OnCollisionEnter( Collision other )
	{
		if(other.collider.gameObject.Equals(MyPlayer))//Walk on
		{
			if(gameObject.name.EndsWith("(Clone)"))
			{
				MyPlayer.rigidbody.velocity=Vector3.zero;
				MyPlayer.rigidbody.angularVelocity=Vector3.zero;//so player does not spin despite no velocity
				// The coroutine runs on this target, so destroying the target in SetTargetHit also
				// ends it.
				StartCoroutine(MainCamera.GetComponent<IceSkatingTuxedo_Camera>().SetTargetHit(gameObject));
			}
		}
	}
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		if(MyPlayer==null)
		{
			MyPlayer=GameObject.Find(GameName+" Player");
		}
	}
}
