/*
 * Camera script for the subgame. On reset it fetches a news feed as JSON and picks a random
 * headline. It shows the headline truncated, plays it as text-to-speech audio, and loads the first
 * image search result for it onto the image object. Each frame, Update eases the camera toward an
 * x rotation of -90 degrees; while the image is not spinning, it is parked 2 units above the
 * camera and its position is frozen. A coroutine polls the mouse or the first touch, and a ray hit
 * on the glass object sets the image spinning. Object lookups depend on GameName, so SetReset must
 * set it before SetGameObjects finds anything.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;//https://github.com/Bunny83/SimpleJSON
using System.Collections.Generic;

public class IanTheGuardSubgame_Camera : IanTheGuard_Camera {
	
	private const int MAX_ENTRIES = 8;
	private GameObject MyImage=null;
	private GameObject MyGlass=null;
	
	// Use this for initialization
	void Start () {
		SetStart();		
	}
	// Update is called once per frame
	void Update () {
		SetGameObjects();
		// Easing is deltaTime, so Slerp covers a fraction of the remaining angle each frame: at 60
		// fps t is about 0.0167, about 1.7% per frame, an approach that slows as it nears -90.
		float Easing=1f*Time.deltaTime;
		Quaternion MyRotationTo=transform.rotation;
		MyRotationTo.eulerAngles=new Vector3(-90,MyRotationTo.eulerAngles.y,MyRotationTo.eulerAngles.z);
		transform.rotation=Quaternion.Slerp(transform.rotation,MyRotationTo,Easing);
		if(MyImage!=null)
		{
			// Exact comparison with zero, so parking runs only while the image is fully at rest;
			// any spin set by SetTapHold skips it until the spin stops.
			if(MyImage.rigidbody.angularVelocity.Equals(Vector3.zero))
			{
				Vector3 MyPositionFrom=transform.position;
				Quaternion MyRotationFrom=transform.rotation;
				// Adding 180 to y turns the image opposite to the camera's heading so it faces
				// back toward the camera.
				MyRotationFrom.eulerAngles=new Vector3(MyRotationFrom.eulerAngles.x,MyRotationFrom.eulerAngles.y+180,MyRotationFrom.eulerAngles.z);
				MyImage.transform.position=new Vector3(MyPositionFrom.x,MyPositionFrom.y+2,MyPositionFrom.z);
				MyImage.transform.rotation=MyRotationFrom;
				// Only position is frozen; rotation stays free, so the angular velocity set in
				// SetTapHold can still turn the image in place.
				MyImage.rigidbody.constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezePositionZ;
			}
		}
	}
	/// <summary>
	/// Downloads the feed for query s (empty on reset), asking for sz entries. The millisecond
	/// timestamp makes each request URL differ. The raw response text goes to SetHandleFeed once
	/// the download finishes.
	/// </summary>
	IEnumerator SetStartFeed(string s)
	{
		int sz = MAX_ENTRIES/2;//4
		sz=MAX_ENTRIES;//8
		string MyUrl="https://ajax.googleapis.com/ajax/services/feed/find?v=1.0&q="+WWW.EscapeURL(s)+"&userip=INSERT-USER-IP&mytimestamp="+WWW.EscapeURL(string.Empty+EvreTra_Common.GetCurrentUnixTimestampMillis())+"&";	
		MyUrl="https://ajax.googleapis.com/ajax/services/search/news?v=1.0&q="+WWW.EscapeURL(s)+"&userip=INSERT-USER-IP&mytimestamp="+WWW.EscapeURL(string.Empty+EvreTra_Common.GetCurrentUnixTimestampMillis())+"&rsz=4&start=0&";
		MyUrl="http://ajax.googleapis.com/ajax/services/feed/load?&v=1.0&num="+WWW.EscapeURL(string.Empty+sz)+"&q=http%3A%2F%2Fnews.google.com%2F%3Fdummy%3D"+WWW.EscapeURL(string.Empty+EvreTra_Common.GetCurrentUnixTimestampMillis())+"%26output%3Drss%26q%3D"+WWW.EscapeURL(s)+"%26&";
		WWW www=new WWW(MyUrl);
		yield return www;
		SetHandleFeed(www.text);
	}
	
	void SetHandleFeed(string s)
	{
		JSONNode N=JSON.Parse(s);
		string UrlResult=string.Empty;
		// A missing or non-200 status ends here without changing the message or starting sound or
		// image downloads.
		if((string.Empty+N["responseStatus"].AsInt).Equals("200")){}else{return;}
		// Picks one of the first MAX_ENTRIES entries, or of all entries if the feed returns fewer.
		UrlResult=(string)N["responseData"]["feed"]["entries"][Random.Range(0, Mathf.Min(MAX_ENTRIES, N["responseData"]["feed"]["entries"].Count))]["title"];
		// At most 50 characters are shown, always followed by "...": a 72-character title shows
		// its first 50, and a 20-character title shows all 20.
		if(GameMessage!=null)GameMessage.GetComponent<GUIText>().text=string.Empty+UrlResult.Substring(0,Mathf.Min(UrlResult.Length,50))+"...";
		// Both requests use the same title and run independently, so either may finish first.
		StartCoroutine(SetStartSound(UrlResult));
		StartCoroutine(SetImageStart(UrlResult));
	}
	/// <summary>
	/// Sends the headline to a text-to-speech request and plays the returned clip only if nothing
	/// is already playing and the clip is ready.
	/// </summary>
	IEnumerator SetStartSound(string s)
	{
		string MyUrl="http://translate.google.com/translate_tts?ie=UTF-8&q="+WWW.EscapeURL(s)+"&tl=en&total=1&idx=0&textlen="+WWW.EscapeURL(string.Empty+s.Length)+"&client=t&dummy_file_extension=a.mp3";
		WWW www=new WWW(MyUrl);
		yield return www;
		audio.clip=www.audioClip;
		if(audio!=null && audio.clip!=null && !audio.isPlaying && audio.clip.isReadyToPlay)
		{
			audio.Play();
		}
	}
	/// <summary>
	/// StopAllCoroutines cancels any feed, sound, image or touch coroutine from the previous round
	/// before new ones start. GameState is set to playing first because the touch loop exits as
	/// soon as the state is anything else.
	/// </summary>
	public override void SetReset()
	{
		base.SetReset();
		GameName=string.Empty+GAMEITEM_IANTHEGUARD+" Subgame";
		GameState=GAMESTATE_STATEPLAYING;
		StopAllCoroutines();
		StartCoroutine(SetStartFeed(string.Empty));
		StartCoroutine(SetTouchesStart());
	}
	void OnGUI()
	{
		float btnWidth=Screen.width*0.15f;
		float btnHeight=btnWidth*0.25f;
		// Top-right button, 15% of the screen wide, with height a quarter of that: a 1000 px
		// screen gives a 150 by 37.5 button at x 850.
		Rect nextBtnPosition=new Rect(Screen.width-btnWidth, 0+((10+btnHeight)*0),btnWidth, btnHeight);
		if(GUI.Button(nextBtnPosition, "EXIT"))
		{
			if(GameMessage!=null)GameMessage.GetComponent<GUIText>().text="Loading...";
			// The image is hidden before SetGameLoad is called with the parent game name.
			if(MyImage!=null){MyImage.renderer.enabled=false;}
			SetGameLoad(string.Empty+GAMEITEM_IANTHEGUARD, 0);
		}
		GUI.skin.button.wordWrap=true;
	}
	IEnumerator SetImageStart(string s)
	{
		string MyUrl="https://ajax.googleapis.com/ajax/services/search/images?v=1.0&q="+WWW.EscapeURL(s)+"&dummy="+EvreTra_Common.GetCurrentUnixTimestampMillis()+"&";
		WWW www=new WWW(MyUrl);
		yield return www;
		JSONNode N=JSON.Parse(www.text);
		if((string.Empty+N["responseStatus"].AsInt).Equals("200")){}else{yield break;}
		// Only the first result is used; a missing URL ends the coroutine.
		string val=(string)N["responseData"]["results"][0]["unescapedUrl"];
		if(val==null){yield break;}
		// If the image object has not been found yet, the image download is skipped.
		if(MyImage!=null)
		{
			// A 4x4 placeholder is assigned first; LoadImageIntoTexture then resizes it to the
			// downloaded image. The renderer is enabled only after loading.
			MyImage.renderer.material.mainTexture=new Texture2D(4,4,TextureFormat.DXT1, false);
			www=new WWW(val);
			yield return www;
			www.LoadImageIntoTexture(MyImage.renderer.material.mainTexture as Texture2D);
			MyImage.renderer.enabled=true;
		}
	}
	
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		if(MyImage==null)
		{
			MyImage=GameObject.Find(GameName+" Image");//Refer to Child Prefab: "Image Holder" in Game Canvas
		}
		if(MyGlass==null)
		{
			MyGlass=GameObject.Find(GameName+" Glass");//Refer to Child Prefab: "Glass" in Game Canvas
		}
	}
	/// <summary>
	/// Runs once per fixed update while the game is playing. With a mouse, holding button 0 counts;
	/// otherwise only the first touch counts, and only while it is moved or stationary, so a hold
	/// acts continuously.
	/// </summary>
	IEnumerator SetTouchesStart()
	{
		while(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			if(FlagMouse)
			{
				if(Input.GetMouseButton(0))
				{
					SetTapHold(Input.mousePosition);
				}
			}
			else
			{
				if(Input.touchCount>0)
				{
					ArrayList TouchPhases=new ArrayList();
					TouchPhases.Add(TouchPhase.Moved);
					TouchPhases.Add(TouchPhase.Stationary);
					foreach (Touch touch in Input.touches)
					{
						if(TouchPhases.Contains(touch.phase))
						{
							SetTapHold(touch.position);
						}				
						break;//only single touch for android
					}					
				}	
			}	
			yield return new WaitForFixedUpdate();
		}
		yield return null;
	}
	
	/// <summary>
	/// Casts a ray through the screen point and handles every hit whose name matches the glass.
	/// Angular velocity comes from the world hit point scaled by 0.5: a hit at (2,0,4) gives a spin
	/// of (1,0,2) radians per second. The child named GameName plus " Man" is then shown.
	/// </summary>
	void SetTapHold(Vector3 TouchPosition)
	{
		Vector3 MyVector=new Vector3(TouchPosition.x,TouchPosition.y,0);
		Ray ray=camera.ScreenPointToRay(MyVector);//https://docs.unity3d.com/ScriptReference/Camera.ScreenPointToRay.html
		RaycastHit[] hits=Physics.RaycastAll(ray);//https://docs.unity3d.com/ScriptReference/RaycastHit.html
		foreach(RaycastHit hit in hits)
		{
			if(hit.collider.gameObject.name.Equals(MyGlass.name))
			{
				MyVector=hit.point;
				MyImage.transform.LookAt(MyVector);//Rotate image to match perspective of player
				MyImage.rigidbody.angularVelocity=MyVector*0.5f;//Move image with an impulse depending on where argument point was
				MyImage.transform.Find(GameName+" Man").gameObject.SetActive(true);//Show man
			}
		}
	}
}
