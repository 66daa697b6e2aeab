/*
 * Shows tappable boost icons at run start, centred in a row on the UI camera, for a countdown set
 * by the latest AddConsumable call. While icons are shown and time remains, each Update raycasts a
 * released tap against them, fires the boost named by the hit collider and hides every icon. When
 * the countdown runs out unpaused, the icons slide upward for half a second and are then hidden.
 * All state goes through the static singleton, set by whichever instance woke last.
 */
using UnityEngine;
using System.Collections;

public class StartupConsumables : MonoBehaviour {
	public ConsumableButton[] icons;
	public float width = 0.3f;
	
	static StartupConsumables singleton = null;
	
	public static bool Alive {
		get {
			// Taps stop counting once life reaches zero, including during the slide-out.
			return (activeIcons > 0 && life > 0);
		}
	}
	
	/// <summary>
	/// Icons fill from index 0, so this is also the next free slot.
	/// </summary>
	internal static int activeIcons = 0;
	
	private static float life = 0;
	
	private const float displayTime = 2.5f;
	
	private const float MOVE_OUT_MULTIPLIER = 2f;
	private const float MOVE_OUT_DISTANCE = 250f;
	
	private bool movingOut;
	private float startY;
	private float endY;
	private float t;
	
	private Ray r;
	private RaycastHit hitInfo;
	
	void Awake ()
	{
		singleton = this;
		PoolManager.resetPools += Reset;
        for (int i = 0; i < icons.Length; i++) {
            icons[i].icon.renderCamera = HudManager.UICamera;
        }
	}
	
	void OnDestroy ()
	{
		PoolManager.resetPools -= Reset;
	}
	
	void Start ()
	{
		for (int i = 0; i < icons.Length; i++) {
			icons[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	private void Reset ()
	{
		activeIcons = 0;
		for (int i = 0; i < icons.Length; i++) {
			icons[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	public static void CheckCollision () {
		singleton.CollisionCheck();
	}
	
	public static void Hide () {
		for (int i = 0; i < activeIcons; i++) {
			singleton.icons[i].gameObject.SetActiveRecursively(false);
		}
		activeIcons = 0;
	}
	
	/// <summary>
	/// Places each shown icon at the smoothed height for t, which SmoothStep clamps to [0,1];
	/// reports done once t reaches 1 or nothing is shown.
	/// </summary>
	private bool MoveOut(float startY, float endY, float t) {
		for (int i = 0; i < activeIcons; i++) {
			Vector3 p = singleton.icons[i].transform.position;
	       	p.y = Mathf.SmoothStep(startY, endY, t);
	        singleton.icons[i].transform.position = p;
		}
    	
        if (t >= 1f || activeIcons == 0)
		{
			return true;
		}
        else
        { 
            return false;
        }
	}
	
	private void CollisionCheck () {
		if (MouseInputManager.MouseReleased(true)) {
			r = HudManager.UICamera.ScreenPointToRay(MouseInputManager.MousePosition);
			// The layer mask limits hits to the layers it sets; AddConsumable names each icon
			// object after its consumable, which the switch matches.
			if (Physics.Raycast(r, out hitInfo, float.PositiveInfinity, 131072)) {
				switch (hitInfo.collider.name) {
	                case "headstart":
	                	Ground.Headstart ();
	                	Hide();
	                	break;
	                case "super_headstart":
	                	Ground.SuperHeadstart();
	                	Hide();
	                	break;
	                case "resurrection":
	                	Player.Singleton.ActivateResurrection();
	                	Hide();
	                	break;
	                case "magnet":
	                	Player.Singleton.ActivateMagnet();
	                	Hide ();
	                	break;
				}
			}
		}
	}

	public static void AddConsumable (string name)
	{
		AddConsumable (name, displayTime, null, null, null);
	}
	
	public static void AddConsumable (string name, float displayTime)
	{
		AddConsumable (name, displayTime, null, null, null);
	}

    public static void AddConsumable (string name, float time, string topLeftText, string topRightText, string bottomText)
	{
		// Precondition: fewer than icons.Length icons are shown, or this index is out of range.
		ConsumableButton button = singleton.icons[activeIcons];
		button.gameObject.SetActiveRecursively (true);
        button.icon.PlayAnim(name);
		button.icon.gameObject.name = name;
		
		button.text.text = "" + Inventory.ItemCount(name);
		
        // Only a null top-left text hides the extra decorations; an empty one still clears the
        // labels below.
        if (topLeftText == null) {
            for (int i = 0; i < button.additionals.Length; i++) {
                button.additionals[i].gameObject.active = false;
            }
        }
		if (!string.IsNullOrEmpty(topLeftText))
        {
            if (button.topLeft) {
                button.topLeft.text = topLeftText;
            }
        }
        else
        {
            if (button.topLeft) {
                button.topLeft.text = string.Empty;
            }
        }

		
		if (!string.IsNullOrEmpty(topRightText))
		{
			if (button.topRight) {
				button.topRight.text = topRightText;
			}
		}
		else
		{
			if (button.topRight) {
				button.topRight.text = string.Empty;
			}
		}
		
		if (!string.IsNullOrEmpty(bottomText))
		{
			if (button.bottom) {
				button.bottom.text = bottomText;
			}
			// Bottom text replaces the inventory count label.
			button.text.text = string.Empty;
		}
		else
		{
			if (button.bottom) {
				button.bottom.text = string.Empty;
			}	
		}
		// Lays the left text, nugget and right text out as one centred row: widths 20, 10 and 30
		// give a full width of 60 and centres at -20, -5 and 15.
		if (button.topLeft && button.topRight && button.topNugget && topLeftText != null) {
			TextSize ts1 = new TextSize(button.topLeft);
			TextSize ts2 = new TextSize(button.topRight);
			
			float width1 = ts1.GetTextWidth(button.topLeft.text);
			float middleWidth = button.topNugget.width;
			float width2 = ts2.GetTextWidth(button.topRight.text);
			
			float fullWidth = width1 + middleWidth + width2;
			
			float leftTextX = -(fullWidth * 0.5f) + (width1 * 0.5f);
			float middleTextX = leftTextX + (width1 * 0.5f) + (middleWidth * 0.5f);
			float rightTextX = middleTextX + (middleWidth * 0.5f) + (width2 * 0.5f);
			
			singleton.StartCoroutine(singleton.UpdatePositions(button, 0.05f, leftTextX, middleTextX, rightTextX));
		}
		activeIcons++;
		singleton.Reposition ();
		// Each call restarts the shared countdown, so all shown icons stay for the latest call's
		// time.
		life = time;
	}

	private IEnumerator UpdatePositions (ConsumableButton button, float delay, float aX, float bX, float cX)
	{
		yield return new WaitForSeconds(delay);
		Vector3 p = Vector3.zero;
		Utils.SetXPosition(ref p, button.topNugget.transform, bX);
		Utils.SetXPosition(ref p, button.topLeft.transform, aX);
		Utils.SetXPosition(ref p, button.topRight.transform, cX);
	}

	private void Update ()
	{
		if (Alive) {
			CheckCollision();
		}
		// The countdown uses GlobalTime and halts while paused; the slide-out uses Time.deltaTime,
		// so it takes 0.5 s at MOVE_OUT_MULTIPLIER 2.
		if (life > 0 && !PauseManager.Paused) {
			life -= GlobalTime.deltaTime;
			if (life <= 0) {
				movingOut = true;
	            t = 0;
	            // All icons share the row's height, so the first icon's y serves as the start of
	            // the 250-unit rise.
	            startY = icons[0].transform.position.y;
	            endY = icons[0].transform.position.y + MOVE_OUT_DISTANCE;
			}
		}
		else if (movingOut) {
			t += (Time.deltaTime * MOVE_OUT_MULTIPLIER);
			if(MoveOut(startY, endY, t)) {
                movingOut = false;
				Hide ();
            }
		}
	}
	
	private void Reposition () {
        // Distance from viewport x 0 to x 1 at depth 0, the full visible width; each slot is width
        // times it.
        float halfWidth = Vector3.Distance(HudManager.UICamera.ViewportToWorldPoint(Vector3.zero), HudManager.UICamera.ViewportToWorldPoint(Vector3.right));
        float elementWidth = halfWidth*width;
		
		Vector3 startPos = HudManager.UICamera.ViewportToWorldPoint(new Vector3(0.5f, 0.4f, 0));
		
		startPos.z = 0;
		// Centres the row: with 3 icons and 100-unit slots the first sits 100 left of centre.
		startPos.x -= (elementWidth * (activeIcons - 1)) * 0.5f;
		
		for (int i = 0; i < activeIcons; i++) {
			icons[i].transform.position = startPos + Vector3.right * elementWidth * i;
		}
	}
}
