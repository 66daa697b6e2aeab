/*
 * Start-up screen for choosing SD or HD graphics. A tap on a collider named SD or HD sets
 * HighresGraphicReplace.FORCE_HIGHRES, hides the choice objects and loads the graphics_check scene
 * a tenth of a second later.
 */
using UnityEngine;

public class GraphicSelect : MonoBehaviour
{
	public GameObject allObjects;

	private bool goingToLoad;

	void Awake()
	{
		GetComponent<Camera>().enabled = true;
	}
	
	private bool mouseDown;
	private RaycastHit hitInfo;
	private Ray mouseRay;

	void LateUpdate()
	{ 	 
		if(goingToLoad)
			return;
		
		// A click counts on release: released is true only when the button was down last frame and
		// is up now.
		bool released = mouseDown && Input.GetAxis("Fire1") <= 0;
		mouseDown = Input.GetAxis("Fire1") > 0;
		if(released)
		{
			mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(mouseRay, out hitInfo))
			{
				string objectName = hitInfo.collider.name;
				switch(objectName)
				{
				case "SD":
					HighresGraphicReplace.FORCE_HIGHRES = false;
					allObjects.SetActiveRecursively(false);
					// Blocks further input while the delayed load is pending.
					goingToLoad = true;
					Invoke("LoadCheck", 0.1f);
					break;
				case "HD":
					HighresGraphicReplace.FORCE_HIGHRES = true;
					allObjects.SetActiveRecursively(false);
					goingToLoad = true;
					Invoke("LoadCheck", 0.1f);
					break;
				}
			}
		}
	}
	
	void LoadCheck()
	{
		Application.LoadLevel("graphics_check");
	}
}
