/*
 * On start, initializes remote services with the platform's IDs and requests remote app config. It
 * then loads the scene the project controller picks for this bundle ID and "init", and targets 60
 * frames per second.
 */
using UnityEngine;

public class init : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	    RemoteServiceController.InitParse(
	        PlatformSettings.GetCurrentPlatformInfo().parseLBSysAPPID, 
	        PlatformSettings.GetCurrentPlatformInfo().parseRestAPIID
	    );

	    RemoteServiceController.GetRemoteAppConfig();


	    SceneLoader.LoadScene(
	        SwitchProjectController.GetInstance().getProjectTitle(
	            PlatformSettings.GetCurrentPlatformInfo().bundleID,
	            "init"
        ));


	    Application.targetFrameRate = 60;
	}	
}
