/*
 * Shows a house ad in a UI slot and keeps it shown across instances. activeAd puts the ad's
 * texture, label and click URL into Setting's static fields and turns on the button. refresh
 * copies those static values back onto this instance's banner, label and button, so an instance
 * made after activation can show the same ad. buttonClicked opens the stored click URL and posts a
 * report form. WaitIcon waits for an image download, then puts the texture on the given object.
 */
using UnityEngine;
using System.Collections;

public class OtherGamesAdController : MonoBehaviour
{
   

	public GameObject bgObj;
	public TextMesh Text;
	public GameObject Banner;
	public GameObject adButton;

	public UILabel label;
	
	Vector2 mousePos;
	RaycastHit hit;
	
	string adId ;
	string adURL = string.Empty;
 
	WWW www;
 
 	#region  public methods

	private void buttonClicked(){
		
		Application.OpenURL(Setting.iconAdvertiseClickUrl); 
		
		WWWForm form = new WWWForm();
		
		form.AddField("game_code", Setting.gameCode);
		form.AddField("version", Setting.gameVersionCode);
		form.AddField("platform", Application.platform.ToString());
		form.AddField("lang", PlayerPrefs.GetString("Language"));
		form.AddField("device_id", Setting.deviceId );	
		form.AddField("ad_id", Setting.adId.ToString() );	
		form.AddField("from", "adButton");
		
		www = new WWW(Setting.advertiseURL,form);
		
		print ("other add req");
		
	}
 
 	private void refreshAd ()
	{
	
			www = new WWW(Setting.iconAdvertiseIMG );
            StartCoroutine(WaitIcon(www, Banner));
	}
 
 	public void refresh () 
 	{
		// Does nothing until activeAd has run at least once, because only activeAd sets
		// iconAdshowed.
		if(Setting.iconAdshowed )
		{
			Banner.transform.gameObject.renderer.material.mainTexture =Setting.iconAdTexture;
			// Newlines become spaces so the text fits on the label's single line, matching the
			// text that activeAd stores.
			label.text  = Setting.iconAdvertiseLabel.Replace('\n',' ');
			adButton.transform.gameObject.SetActiveRecursively (true);
		}
	}
 
 	public void activeAd ( Texture te , string text  , string uri )
 	{
 		
		label.text = text.Replace('\n',' ');
		// Stores the cleaned label text rather than the raw argument, so refresh can reuse it
		// without replacing newlines again.
		Setting.iconAdvertiseLabel = label.text;
	
		Setting.iconAdshowed = true;
		Setting.iconAdvertiseClickUrl = uri;
		Setting.iconAdTexture = te;
		Banner.transform.gameObject.renderer.material.mainTexture = te;
		adButton.transform.gameObject.SetActiveRecursively (true);
 	}
 	#endregion 
 
 
   IEnumerator WaitIcon(WWW wwwIcon , GameObject obj )
   {
   
        yield return wwwIcon;
		
		if (wwwIcon.error == null)
		{
			// The target can be destroyed while the download runs, so it is checked after the
			// yield.
			if(obj != null)
			{
				obj.renderer.material.mainTexture = wwwIcon.texture;
				obj.GetComponent<MeshRenderer>().enabled = true ;
			}
		}
   }
   
   
}
