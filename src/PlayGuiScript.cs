/*
 * Switches the GUI camera between menu, play and result layers and fills the on-screen texts.
 * Start shows the menu, and most Request methods and StartGame have no direct caller here, so they
 * are reached by name through SendMessage, as ContinueGame does for StartGame. Each screen change
 * rewrites the culling mask, typeUpdate and both GrUtil button flags together, so only the visible
 * group of buttons responds. Progress such as the last stage comes from UserScript.
 */
using UnityEngine;

public class PlayGuiScript : MonoBehaviour {
	private enum TYPE_UPDATE {
		NONE
		,RESULT
	}

	/// <summary>
	/// Used as bit positions in guiCamera.cullingMask: GUI_PLAY is 9, GUI_RESULT 10 and GUI_MENU
	/// 11, so the menu bit is 1 &lt;&lt; 11 = 2048.
	/// </summary>
	private enum LAYER_ID {
		GUI_BASE = 8
		,GUI_PLAY
		,GUI_RESULT
		,GUI_MENU
	}

	public Transform guiDebug;
	public Transform guiTitle;
	public Transform guiScore;
	public Transform guiMessage;
	public Transform guiTime;
	public Transform guiMenu;
	public Transform guiMenuNew;
	public Transform guiMenuContinue;
	public Transform guiMenuRanking;
	public Camera guiCamera;

	public Transform guiResultMenu;
	public Transform guiResultContinue;
	public Transform guiResult;
	public Transform guiResultMessage;
	/// <summary>
	/// Set by RequestShowResult as [0] win flag (bool), [1] stage (int), [2] clear time (float);
	/// ShowResult unboxes them with exact casts, so other types throw InvalidCastException.
	/// </summary>
	private object[] resultOptions;

	/// <summary>
	/// Needs five entries, because RequestSetBulletIcon indexes 0 through 4.
	/// </summary>
	public Transform[] guiBulletIcons = new Transform[5];

	private int stage;
	private int score;

	private TYPE_UPDATE typeUpdate;

	public Transform guiTwitter;
	public Transform guiLine;
	public Transform guiGamecenter;
	private string shareString;

	private void InitGui() {
		Rect rectFull = new Rect(-0.5f * Screen.width, -0.5f * Screen.height, Screen.width, Screen.height);
		guiMenu.guiTexture.pixelInset = rectFull;
		guiResult.guiTexture.pixelInset = rectFull;
	}

	/// <summary>
	/// GrUtil.Init must come first because SetTitle reads the scaled font40.
	/// </summary>
	void Awake () {
		GrUtil.Init();
		InitGui();
		InitShare();
		SetTitle();
	}

	private void RequestShowMenu(int st) {
		// LEVEL_LAST defaults to 0 and is written by StartGame, Win and Lose, so a positive value
		// means a stage was played and Continue is offered.
		int stageLast = (int) UserScript.Get<int>(UserScript.LEVEL_LAST);
		Debug.Log(stageLast);
		if (stageLast > 0) {
			guiMenuNew.position = new Vector3(guiMenuNew.position.x, 0.4f, guiMenuNew.position.z);
			guiMenuContinue.position = new Vector3(guiMenuNew.position.x, 0.6f, guiMenuNew.position.z);
		}
		else {
			guiMenuNew.position = new Vector3(guiMenuNew.position.x, 0.5f, guiMenuNew.position.z);
			// Viewport height 2.0 is above the visible 0 to 1 range, so Continue is off-screen
			// without being disabled.
			guiMenuContinue.position = new Vector3(guiMenuNew.position.x, 2.0f, guiMenuNew.position.z);
		}

		typeUpdate = TYPE_UPDATE.NONE;
		guiCamera.cullingMask |= (1 << (int)LAYER_ID.GUI_MENU);
		guiCamera.cullingMask &= ~(1 << (int)LAYER_ID.GUI_PLAY);
		guiCamera.cullingMask &= ~(1 << (int)LAYER_ID.GUI_RESULT);
		guiMessage.guiText.text = "Start by selecting a menu";
		GrUtil.statusMenuButton = true;
		GrUtil.statusResultButton = false;
	}

	private void ContinueGame(int st) {
		int stageLast = (int) UserScript.Get<int>(UserScript.LEVEL_LAST);
		// After a win the next stage starts: last stage 4 won gives StartGame(5), while after a
		// loss stage 4 is replayed.
		if ((int)UserScript.Get<UserScript.CurrentResult>(UserScript.CURRENT_RESULT)
			== ((int)UserScript.CurrentResult.Win)
		) {
			stageLast++;
		}
		// SendMessage reaches StartGame on every component of this GameObject that defines it.
		SendMessage("StartGame", stageLast);
	}

	private void StartGame(int stage) {
		UserScript.Set(UserScript.LEVEL_LAST, stage);
		GrUtil.statusMenuButton = false;
		GrUtil.statusResultButton = false;
		typeUpdate = TYPE_UPDATE.NONE;
		// Only the play layer stays visible and both button groups go inert, so touches during
		// play trigger no menu.
		guiCamera.cullingMask &= ~(1 << (int)LAYER_ID.GUI_MENU);
		guiCamera.cullingMask |= (1 << (int)LAYER_ID.GUI_PLAY);
		guiCamera.cullingMask &= ~(1 << (int)LAYER_ID.GUI_RESULT);

		AdMobManager.instance.hide();
	}

	private void RequestShowResult(object[] options) {
		resultOptions = options;
		ShowResult();

		AdMobManager.instance.show();
	}

	private void ShowResult() {
		int stage = (int)resultOptions[1];
		bool isWin = (bool)resultOptions[0];
		float clearTime = (float)resultOptions[2];
		// A win on stage 3 in 12.5 s reads "stage 3", a red "Complete !" and "12.500 sec", all at
		// font60.
		string message = "<size=" + GrUtil.font60 + ">";
		message += "stage " + stage + System.Environment.NewLine;
		message += "<color=";
		if (isWin) {
			message += "#ff4444ff>Complete !";
		}
		else {
			message += "#44ff44ff>Missed...";
		}
		message += "</color>";
		message += System.Environment.NewLine;
		if (isWin) {
			message += clearTime.ToString("f3") + " sec";
		}
		else {
			message += "please try again !";
		}
		message += "</size>";
		message += System.Environment.NewLine;
		message += System.Environment.NewLine;

		shareString = "Bird Hunting Stage " + stage + " ";
		if (isWin) {
			shareString += "Complete !";
		}
		else {
			shareString += "Missed...";
		}
		shareString = shareString + " " + clearTime.ToString("f3") + "sec http://studio.example/service/game/bird_hunting #bird_hunting";

		guiResultMessage.guiText.text = message;
		// The result layer is drawn over the still-visible play layer; RESULT makes Update poll
		// the share icons, and only menuType 2 buttons respond.
		guiCamera.cullingMask &= ~(1 << (int)LAYER_ID.GUI_MENU);
		guiCamera.cullingMask |= (1 << (int)LAYER_ID.GUI_PLAY);
		guiCamera.cullingMask |= (1 << (int)LAYER_ID.GUI_RESULT);

		typeUpdate = TYPE_UPDATE.RESULT;
		GrUtil.statusMenuButton = false;
		GrUtil.statusResultButton = true;
	}

	private void RequestSetMessage(string msg) {
		guiMessage.guiText.text = "<size=" + GrUtil.font24 + ">" + msg + "</size>";
	}
	private void SetDebug(string msg) {
		guiDebug.guiText.text = msg;
	}

	void Start () {
		RequestShowMenu(0);
	}

	private void SetTitle() {
		guiTitle.guiText.text = "<size=" + GrUtil.font40 + ">Bird Hunting</size>";
	}
	private void RequestHit() {
		RequestSetCurrent();
	}
	private void RequestSetBulletIcon(int num) {
		// Shows the first num icons: num 3 enables icons 0 to 2 and hides 3 and 4; 0 or less hides
		// all.
		for (int i = 1; i <= 5; i++) {
			guiBulletIcons[i - 1].guiTexture.enabled = (i <= num);
		}
	}
	private void RequestSetTime(object[] options) {
		// Both options are boxed floats; limit 30 and time 7.5 display as "limit 30 | time 7.50
		// sec".
		float time = (float)options[0];
		float limit = (float)options[1];

		guiTime.guiText.text = "<size=" + GrUtil.font40 + ">limit " + limit.ToString("f0") + " | time " + time.ToString("f2") + " sec</size>";
	}
	private void RequestSetCurrent() {
		// Level keys come from the player table; point, total, hit and border come from
		// UserScript's unsaved static counters.
		guiScore.guiText.text = "<size=" + GrUtil.font40 + ">stage " + UserScript.Get<int>(UserScript.CURRENT_LEVEL)
			+ " high " + UserScript.Get<int>(UserScript.LEVEL_HIGH)
			+ System.Environment.NewLine
			+ "point " + UserScript.GetPoint()
			+ " total " + UserScript.GetAllPoint()
			+ System.Environment.NewLine
			+ "hit " + UserScript.GetHit()
			+ " / " + UserScript.GetStageBorder()
			+ "</size>";
	}


	// Update is called once per frame
	void Update () {
		switch (typeUpdate) {
		case TYPE_UPDATE.RESULT:
			UpdateShare();
			UpdateResult();
			break;
		}
	}

	private void UpdateResult() {
	}

	private void UpdateShare() {
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
				if (guiTwitter.guiTexture.HitTest(Input.GetTouch(0).position)) {
					string urlTwitter = "twitter://post?message=";
					Application.OpenURL (urlTwitter + WWW.EscapeURL(shareString).Replace("+", "%20"));
            	}
				if (guiLine.guiTexture.HitTest(Input.GetTouch(0).position)) {
					string urlLine = "line://msg/text/";
					Application.OpenURL (urlLine + WWW.EscapeURL(shareString).Replace("+", "%20"));
            	}
            }
		}
	}

	private void InitShare() {
		// Square icons 10% of screen height wide, placed 1.3 widths below their anchor; at 1920
		// pixels they are 192 wide at y -249.6.
		float width = Screen.height * 0.1f;
		float y = -1.3f * width;
		if (Application.systemLanguage != SystemLanguage.Japanese) {
			guiTwitter.guiTexture.pixelInset = new Rect(-0.5f*width, y, width, width);
			guiLine.guiTexture.enabled = false;
		}
		else {
			// Japanese systems get both icons split around the centre with a 4-pixel gap each;
			// elsewhere Twitter is centred and LINE is hidden.
			guiTwitter.guiTexture.pixelInset = new Rect(-1.0f*width - 4, y, width, width);
			guiLine.guiTexture.pixelInset = new Rect(4, y, width, width);
		}
		guiGamecenter.guiTexture.enabled = false;
	}

}
