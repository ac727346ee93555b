/*
 * Switches among three cameras so that only one camera and its audio listener are enabled at a
 * time. A single NGUI slider sets the active camera's zoom as its base field of view plus the
 * slider value times sens. The zoom is saved per camera in PlayerPrefs under CAM01ZOOM, CAM02ZOOM
 * and CAM03ZOOM, and the chosen camera is saved under CAMSELECT. Start records the base fields of
 * view and then restores the saved camera. Slider changes go through OnSliderChange to SetZoom and
 * are then saved.
 */
using UnityEngine;

public class camcontrol : MonoBehaviour {

    public GameObject MainCam;
    public GameObject Camera1;
    public GameObject Camera2;

    public GameObject NGuiCamera;

    UISlider slide;
	/// <summary>
	/// This scales the slider value into degrees of field of view, so a slider at 0.5 adds 15.
	/// </summary>
	float sens = 30.0f;

    /// <summary>
    /// aCam is the camera that zoom changes and saves apply to, and SetCam sets it.
    /// </summary>
    int aCam;
    float fieldOfView_cam1;
    float fieldOfView_cam2;
    float fieldOfView_cam3;

	// Use this for initialization
	void Start () {
        GameObject g = GameObject.Find("Slider");
        slide = g.GetComponent<UISlider>();
        int cSelect = PlayerPrefs.GetInt("CAMSELECT",0);

        // The base fields of view are read once, before any zoom is applied. SetZoom always adds
        // to these bases, so reading them later would stack zooms.
        fieldOfView_cam1 = MainCam.GetComponent<Camera>().fieldOfView;
        fieldOfView_cam2 = Camera1.GetComponent<Camera>().fieldOfView;
        fieldOfView_cam3 = Camera2.GetComponent<Camera>().fieldOfView;
        MainCam.GetComponent<Camera>().fieldOfView = fieldOfView_cam1 + (slide.sliderValue * sens);

        // initMod makes the restored camera take its zoom from its saved value rather than from
        // the slider.
        SetCam(cSelect, true);
	}

    public void SetCam(int cam, bool initMod = false)
    {
        // The NGUI camera is turned off for the switch and turned back on at the end, even when
        // cam is outside 0 to 2.
        NGuiCamera.SetActive(false);
        Debug.Log("Select " + cam.ToString());
        // aCam is set before the slider is moved, so any save made while switching goes to the new
        // camera's key.
        aCam = cam;
        switch (cam)
        {
            case 0:
                PlayerPrefs.SetInt("CAMSELECT", 0);
                Camera2.GetComponent<Camera>().enabled = false;
                Camera1.GetComponent<Camera>().enabled = false;
                MainCam.GetComponent<Camera>().enabled = true;

                Camera1.GetComponent<AudioListener>().enabled = false;
                Camera2.GetComponent<AudioListener>().enabled = false;
                MainCam.GetComponent<AudioListener>().enabled = true;
                if (!initMod)
                {
                    MainCam.GetComponent<Camera>().fieldOfView = fieldOfView_cam1 + (slide.sliderValue * sens);
                }
                else
                {
                    // For example, a base of 60 and a saved zoom of 0.5 give 60 + 0.5 × 30 = 75.
                    MainCam.GetComponent<Camera>().fieldOfView = fieldOfView_cam1 + (PlayerPrefs.GetFloat("CAM01ZOOM", 0.5f) * sens);
                }
                // The slider is moved to the newly selected camera's saved zoom, which defaults to
                // 0.5.
                slide.sliderValue = PlayerPrefs.GetFloat("CAM01ZOOM", 0.5f);
                slide.enabled = false;
                slide.enabled = true;
                break;

            case 1:
                PlayerPrefs.SetInt("CAMSELECT", 1);
                Camera2.GetComponent<Camera>().enabled = false;
                MainCam.GetComponent<Camera>().enabled = false;
                Camera1.GetComponent<Camera>().enabled = true;

                Camera2.GetComponent<AudioListener>().enabled = false;
                MainCam.GetComponent<AudioListener>().enabled = false;
                Camera1.GetComponent<AudioListener>().enabled = true;
                if (!initMod)
                {
                    Camera1.GetComponent<Camera>().fieldOfView = fieldOfView_cam2 + (slide.sliderValue * sens);
                }
                else
                {
                    Camera1.GetComponent<Camera>().fieldOfView = fieldOfView_cam2 + (PlayerPrefs.GetFloat("CAM02ZOOM", 0.5f) * sens);
                }
                slide.sliderValue = PlayerPrefs.GetFloat("CAM02ZOOM", 0.5f);
                slide.enabled = false;
                slide.enabled = true;

                break;

            case 2:
                PlayerPrefs.SetInt("CAMSELECT", 2);
                Camera1.GetComponent<Camera>().enabled = false;
                MainCam.GetComponent<Camera>().enabled = false;
                Camera2.GetComponent<Camera>().enabled = true;

                MainCam.GetComponent<AudioListener>().enabled = false;
                Camera1.GetComponent<AudioListener>().enabled = false;
                Camera2.GetComponent<AudioListener>().enabled = true;
                if (!initMod)
                {
                    Camera2.GetComponent<Camera>().fieldOfView = fieldOfView_cam3 + (slide.sliderValue * sens);
                }
                else
                {
                    Camera2.GetComponent<Camera>().fieldOfView = fieldOfView_cam3 + (PlayerPrefs.GetFloat("CAM03ZOOM", 0.5f) * sens);
                }
                slide.sliderValue = PlayerPrefs.GetFloat("CAM03ZOOM", 0.5f);
                slide.enabled = false;
                slide.enabled = true;
                break;
        }
        NGuiCamera.SetActive(true);
    }

	public void SetZoom(float val)
	{
		// A value of aCam outside 0 to 2 changes no camera.
		switch (aCam)
		{
			case 0:
			MainCam.GetComponent<Camera> ().fieldOfView = fieldOfView_cam1 + val;
			break;
			
			case 1:
			Camera1.GetComponent<Camera> ().fieldOfView = fieldOfView_cam2 + val;
			break;
			
			case 2:
			Camera2.GetComponent<Camera> ().fieldOfView = fieldOfView_cam3 + val;
			break;
		}
	}
	
	void OnSliderChange()
	{
		try{

			// The field of view changes first and the zoom is saved after it. Any exception is
			// discarded, so a failure leaves the later steps undone.
			SetZoom (slide.sliderValue * sens);
			
			
			switch (aCam)
			{
				case 0:
					PlayerPrefs.SetFloat ("CAM01ZOOM", slide.sliderValue);
				break;
				
				case 1:
					PlayerPrefs.SetFloat ("CAM02ZOOM", slide.sliderValue);	
				break;
				
				case 2:
					PlayerPrefs.SetFloat ("CAM03ZOOM", slide.sliderValue);
				break;
			}
		}catch{
		}
	}
}
