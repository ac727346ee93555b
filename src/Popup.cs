/*
 * Shows a one-time advertising popup. Start hides the popup and, if no ad reply has succeeded yet,
 * calls CheckAdvertise 0.2 s later. CheckAdvertise posts game and device data plus the IDs of ads
 * already seen, and WaitAdvertise reads the JSON reply. It fills in the texts, turns off UI camera
 * input, shows the popup and loads one image through WaitIcon, which also passes the ad to
 * OtherGamesAdController.activeAd. Update treats a press and release as a tap. Cancel saves the ad
 * ID to PlayerPrefs, plays the closing animation and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class Popup : MonoBehaviour
{
  		
	public GameObject bgObj;
	public GameObject popupObj;
	public TextMesh Text;
	public TextMesh TextYes;
	public TextMesh TextNo;

	public GameObject Icon;
	public GameObject Banner;

	public UICamera pubUICam;
	
	/// <summary>
	/// The object hit by the raycast on mouse-down; the release is matched against it rather than
	/// re-raycasting.
	/// </summary>
	GameObject currentBtn;
	
	/// <summary>
	/// Stays true only if the pointer moves no more than 20 pixels on each axis while held.
	/// </summary>
	bool oneTouch = false;		
	Vector2 mousePos;
	RaycastHit hit;
	
	string adId ;
	string adURL = string.Empty;
 
	WWW www;
 
 	public OtherGamesAdController othergames;
 
	// Use this for initialization
	void Start ()
	{
	
		bgObj.transform.gameObject.SetActiveRecursively(false);
		popupObj.transform.gameObject.SetActiveRecursively(false);
	
		// Setting.adShowed is static, so once a request succeeds, later popups in the same session
		// skip the request.
		if(!Setting.adShowed)
		{
			Invoke("CheckAdvertise", 0.2f);
		}
	}
	
 

	
	
	// Update is called once per frame
	void Update ()
	{
	
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Cancel();	
		
		}			
	
		// Built every frame from this object's own camera, but only used when the button goes
		// down.
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
	        
		if(Input.GetMouseButtonDown(0))
		{
			mousePos = Input.mousePosition;
			oneTouch = true;
			
			if (Physics.Raycast(ray, out hit, 100) )
			{			
				currentBtn = hit.transform.gameObject;		
			}
			else
				currentBtn = null;
		}
	
	
	 	if(Input.GetMouseButton(0))
		{
		 	// With the press at (100,200), a release at (115,210) still counts as a tap. Moving to
		 	// (125,200) cancels it, because 25 > 20.
		 	if(Mathf.Abs(mousePos.x - Input.mousePosition.x) > 20)
			{
            	oneTouch = false;
			}
			
			if(Mathf.Abs(mousePos.y - Input.mousePosition.y) > 20)
			{
				oneTouch = false;
			}
			
    	}
	 
	
		if(Input.GetMouseButtonUp(0) )
		{
			
			if (oneTouch)
			{
				
       			if( currentBtn != null)
				{
					if(currentBtn.transform.name == "PopupYes" || currentBtn.transform.name == "PopupBanner" || currentBtn.transform.name == "PopupIcon" )
					{
						// Yes, the banner or the icon acts only after an ad link has arrived.
						// Otherwise the tap is ignored.
						if(adURL != string.Empty)
						{
							
							Application.OpenURL(adURL); 
							
							clickedAdvertise();
							
							Cancel();	
						}
					}
					
					if(currentBtn.transform.name == "PopupNo")
					{
						Cancel();	
					}
					
				}			
			}					
		}		
		
	}


	void Cancel()
	{
		// Without an ad ID nothing happens, so Escape or No before a reply arrives neither closes
		// the popup nor gives input back.
		if(string.IsNullOrEmpty(adId))
			return;
		pubUICam.useMouse = true;
		pubUICam.useTouch = true;
		
		Hashtable ads = new Hashtable();
		
		if(!PlayerPrefs.GetString("Advertise", string.Empty).Equals(string.Empty))
		{
			ads = (Hashtable)OldPrime31.Json.jsonDecode(PlayerPrefs.GetString("Advertise", string.Empty));
		}
		
		// Each ad ID is stored only once. The saved table is sent as "old" in the next
		// CheckAdvertise.
		if(!ads.ContainsKey(adId))
		{
			ads.Add(adId, "1");
		}				

		PlayerPrefs.SetString("Advertise", Prime31.Json.jsonEncode(ads));		
		
		gameObject.animation.Play("popup_going");
		
		// The 0.5 s delay lets the closing animation play before the object is destroyed.
		Invoke("KillMe" , 0.5f);
	}
	
	
	void KillMe()
	{
	Destroy(gameObject);
	}
	
	
	public void clickedAdvertise()
	{
		
		WWWForm form = new WWWForm();
		
		form.AddField("game_code", Setting.gameCode);
		form.AddField("version", Setting.gameVersionCode);
		form.AddField("platform", Application.platform.ToString());
		form.AddField("lang", PlayerPrefs.GetString("Language"));
		form.AddField("device_id", Setting.deviceId );	
		form.AddField("ad_id", adId.ToString() );	
	
		www = new WWW(Setting.advertiseURL,form);
		
	}


 		
	void CheckAdvertise()
	{
		
		// Overwrites the stored language before the form reads it, so "lang" is always this value.
		PlayerPrefs.SetString("Language", "Turkish");
		
			
		WWWForm form = new WWWForm();
		
		form.AddField("game_code", Setting.gameCode);
		form.AddField("version", Setting.gameVersionCode);
		form.AddField("platform", Application.platform.ToString());
		form.AddField("lang", PlayerPrefs.GetString("Language"));
		form.AddField("device_id", Setting.deviceId );	
		form.AddField("old", PlayerPrefs.GetString("Advertise", string.Empty) );	
	
		www = new WWW(Setting.advertiseURL,form);
		
		StartCoroutine(WaitAdvertise(www));
		
	}
	
   
 
   IEnumerator WaitAdvertise(WWW www)
   {
		
		Debug.Log("RUN ADD");
		
       yield return www;
	   
		// Counts as shown whenever the request succeeds, even if the body is empty, so Start will
		// not ask again.
		Setting.adShowed = false;
		
		if (www.error == null)
		{
			
			Setting.adShowed = true;
			
			if(www.text != string.Empty)
			{
			
				Debug.Log("Advertise  gelen : " + www.text);
	    		Hashtable AdInfo = (Hashtable)OldPrime31.Json.jsonDecode( www.text );
				
				if (AdInfo is Hashtable)
				{
					
					adId = (string)AdInfo["id"];
					Setting.adId = this.adId;
					
					
					// UI input stays off while the popup is open, and only Cancel turns it back
					// on.
					pubUICam.useMouse = false;
					pubUICam.useTouch = false;
					
					
					bgObj.transform.gameObject.SetActiveRecursively(true);
					popupObj.transform.gameObject.SetActiveRecursively(true);
					
					transform.GetComponent<Camera>().enabled 			= true;
					
					Icon.GetComponent<MeshRenderer>().enabled 		= false;
					Banner.GetComponent<MeshRenderer>().enabled 		= false;
					
					Text.text = (string)AdInfo["text"];
					TextYes.text = (string)AdInfo["yes"];
					TextNo.text = (string)AdInfo["no"];
					
					adURL = (string)AdInfo["link"];

					
					// Only one image is loaded: the icon if named, otherwise the banner. Both
					// renderers were disabled above, so only the loaded image appears.
					if((string)AdInfo["icon"] != string.Empty)
					{
						www = new WWW(Setting.advertiseIMG + (string)AdInfo["icon"]);
						StartCoroutine(WaitIcon(www, Icon));
					}
					else if((string)AdInfo["banner"] != string.Empty)
					{
						www = new WWW(Setting.advertiseIMG + (string)AdInfo["banner"]);
						StartCoroutine(WaitIcon(www, Banner));
					}
					
	        		gameObject.animation.Play("popup_coming");
					
				}
				else
				{
					Debug.Log("Advertise Error");
				}
			}
			else
			{
				
			Debug.Log("No Advertise " + www.text);

				
			}
		
			
			
		}
		else
		{
			Debug.Log("Advertise Error");
			
		}
   }
   
   
   IEnumerator WaitIcon(WWW wwwIcon , GameObject obj )
   {
   
        yield return wwwIcon;
		
		if (wwwIcon.error == null)
		{
			
			// Only passes the ad on if the image download succeeds. The label is the popup's body
			// text, with the same link the popup opens.
			othergames.activeAd(wwwIcon.texture, Text.text, adURL );
			
			if(obj != null)
			{
				obj.renderer.material.mainTexture = wwwIcon.texture;
				obj.GetComponent<MeshRenderer>().enabled = true ;
			}
		}
   }
   
   
}
