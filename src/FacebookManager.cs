/*
 * Connects the game to Facebook: it starts the SDK in Awake, logs the player in with publish
 * permission, captures the avatar export image from screenshotCaptureCamera, and posts it as a PNG
 * to the player's photos. It also keeps a leaderboard score in step with a locally stored high
 * score. FBShareScreenShot either starts the capture coroutine directly or logs in first, and
 * LoginCallback starts the same coroutine on success. Upload results reach ShareCallback, which
 * shows a timed prompt through DisablePrompt while UIController's loading screen and export button
 * are toggled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour
{
	/// <summary>
	/// Static handle set in Awake; if several instances exist, the last one to wake is kept.
	/// </summary>
	public static FacebookManager instance;
	
	string lastResponse, userXP = "0";
	
	bool scoreSubmitClicked;

	bool leaderboardClicked;

	public Camera screenshotCaptureCamera;

	public CanvasScaler canvasScaler;
	private Vector2 nativeSize;
	private float widthScale;
	private float heightScale;
    private RectTransform drawContents;

	[Header("Share Banner")]
	public Texture2D shareBanner;

	public GameObject fbShareButton;

	public Text messagePrompt;

	void Awake()
	{
		FBInit ();
		instance = this;
		
		scoreSubmitClicked = false;

		leaderboardClicked = false;

		nativeSize = new Vector2(canvasScaler.referenceResolution.x, canvasScaler.referenceResolution.y);

		// These scales turn reference-resolution units into screen pixels for the capture size.
		// Only a match value of exactly 0 (width) or 1 (height) sets them; any other value leaves
		// both at zero. Both axes get the same factor, so the captured area keeps its shape.
		// Example: a reference width of 1080 on a 720-pixel-wide screen with match 0 gives
		// 720/1080 ≈ 0.667 for both.
		if(canvasScaler.matchWidthOrHeight == 0f)
		{
			widthScale = Screen.width/nativeSize.x;
			heightScale = Screen.width/nativeSize.x;
		}
		else if(canvasScaler.matchWidthOrHeight == 1f)
		{
			widthScale = Screen.height/nativeSize.y;
			heightScale = Screen.height/nativeSize.y;
		}
	}

	void Update()
	{

	}

	public void FBInit() 
	{
		FB.Init(OnInitComplete,OnHideUnity,null);
	}

	public void OnInitComplete()
	{
		Debug.Log ("Init completed....");
	}

	public void OnHideUnity(bool isGameShown)
	{
		Debug.Log ("Is game showing? " + isGameShown);
	}

	public void FBLogin()
	{
		Debug.Log ("Login called.................");
		List<string> permission = new List<string> ();
		permission.Add ("publish_actions");
		FB.LogInWithPublishPermissions (permission,LoginCallback);

	}
	protected void HandleResult(IResult result)
	{
		if (result == null)
		{
			Debug.Log(result);
			return;
		}
	}

	void LoginCallback(IResult result)
	{
		Debug.Log ("Result............." + result);
		// An error is checked first. No error but FB.IsLoggedIn still false counts as a cancel.
		// Only a real login goes on to capture and share, which is how a share started while
		// logged out continues.
		if (result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!FB.IsLoggedIn)
		{
			lastResponse = "Login cancelled by Player";
		}
		else
		{
			Debug.Log("Login was succesfull");
			StartCoroutine(TakeScreenshotAndShareIt());
			lastResponse = "Login was successful!";
		}
	}

	public void FBLogout()
	{
		FB.LogOut();
		lastResponse = "Logged Out Successfully";
		this.messagePrompt.gameObject.SetActive(true);
		this.messagePrompt.enabled = true;
		this.messagePrompt.text = lastResponse;
		StartCoroutine(DisablePrompt());

		Debug.Log("Facebook Logout Called.........");
	}

	IEnumerator ShareScore()
	{
		Debug.Log("Hi.....Score Sharing");
		scoreSubmitClicked = false;
		// Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
		// completed whole screen here.
		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;

		Texture2D tex = new Texture2D(width,height,TextureFormat.RGB24,false);
		tex.ReadPixels(new Rect(0,0,width,height),0,0);
		tex.Apply();

		byte[] screenshot = tex.EncodeToPNG();

		yield return new WaitForEndOfFrame();

		Debug.Log("image converted...............");

		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");

		FB.API ("me/photos", HttpMethod.POST, ShareCallback, wwwForm);

		Debug.Log("image post...............");
	}
    
    public IEnumerator TakeScreenshotAndShareIt ()
    {
        yield return new WaitForEndOfFrame();

        // The export image is the first child of avatarExport. Its rect, in reference units, is
        // multiplied by the Awake scales to get the pixel size. Example: a 600×600 rect at scale
        // 0.667 gives a 400×400 texture, with the int casts dropping fractions.
        Image img = UIController.instance.avatarExport.transform.GetChild(0).GetComponent<Image>();
        drawContents = img.GetComponent<RectTransform>();

        float screenShotWidth = drawContents.rect.width * widthScale;
        float screenShotHeight = drawContents.rect.height * heightScale;

        Texture2D snapShot = new Texture2D((int)screenShotWidth, (int)screenShotHeight, TextureFormat.ARGB32, false);
        // The camera renders the whole screen, and the export image's part of it is read.
        RenderTexture snapShotRT = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
        // ReadPixels reads from the active render texture, so it must be set before the read
        // below.
        RenderTexture.active = snapShotRT;

        screenshotCaptureCamera.targetTexture = snapShotRT;
        screenshotCaptureCamera.Render();

        yield return new WaitForEndOfFrame();

        // The read starts at the world position of the image's anchorMin, taken as pixel
        // coordinates in the render texture.
        snapShot.ReadPixels(new Rect(drawContents.TransformPoint(drawContents.anchorMin).x,
            drawContents.TransformPoint(drawContents.anchorMin).y, snapShot.width,
            snapShot.height), 0, 0);

        snapShot.Apply();
        // Detaching the target lets the camera render to the screen again. Clearing the active
        // texture leaves nothing pointing at the render texture destroyed next.
        screenshotCaptureCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(snapShotRT);

        yield return new WaitForEndOfFrame();

        UIController.instance.ShowHideloadingScreen(true);
        Debug.Log("what happen");
        // The PNG is encoded from a copy, and both textures are destroyed straight after, because
        // only the byte array goes into the upload.
        Texture2D tex = Instantiate(snapShot);
        byte[] screenshot = tex.EncodeToPNG();
        Destroy(snapShot);
        Destroy(tex);

        yield return new WaitForEndOfFrame();

        Debug.Log("image converted...............");

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");

        FB.API ("me/photos", HttpMethod.POST, ShareCallback, wwwForm);

        Debug.Log("image post...............");
    }

    public IEnumerator ShareScreenShot ()
    {

        yield return new WaitForEndOfFrame();

        Texture2D tex = UIController.instance.avatarExport.GetComponent<UIComponentScreenShot>().screenShotForFB;
        byte[] screenshot = tex.EncodeToPNG();

        yield return new WaitForEndOfFrame();

        Debug.Log("image converted...............");

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");

        FB.API ("me/photos", HttpMethod.POST, ShareCallback, wwwForm);

        Debug.Log("image post...............");
    }

    void ShareCallback(IResult result)
	{
		Debug.Log ("Result : " + result);
		// On error only the loading screen is hidden and no prompt appears. On success the prompt
		// shows the message, and DisablePrompt hides the loading screen and, later, the prompt.
		if(result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;
            UIController.instance.ShowHideloadingScreen(false);
		}
		else
		{
			Debug.Log ("Response Text : " + result.RawResult);
			lastResponse = "Image Shared Successfully";

			this.messagePrompt.gameObject.SetActive(true);
			this.messagePrompt.enabled = true;
			this.messagePrompt.text = lastResponse;

			Debug.Log ("Message Prompt Text : " + messagePrompt.text);
			StartCoroutine(DisablePrompt());
		}

		Debug.Log("Response : " + lastResponse);
	}

	IEnumerator DisablePrompt()
	{
        // The export page button stays disabled for the three seconds the prompt is visible.
        // WaitForSeconds uses scaled time, so a time scale of zero keeps the prompt open.
        UIController.instance.DisableExportPageButton(false);
        UIController.instance.ShowHideloadingScreen(false);
        yield return new WaitForSeconds(3);
		this.messagePrompt.enabled = false;
		this.messagePrompt.gameObject.SetActive(false);
        UIController.instance.DisableExportPageButton(true);
    }

	public void SubmitScoreToLeaderBoard()
	{
		FB.API("/app/scores?fields=score", HttpMethod.GET, retrieveScore);
	}

	private void retrieveScore(IResult result)
	{
		if (result.Error != null)
		{
			return;
		}
		
		List<object> scoreList = new List<object>();

		var scoreRankList = Util.DeserializeScores(result.RawResult);

		foreach (object score in scoreRankList)
		{
			var entry = (Dictionary<string, object>) score;
			var user = (Dictionary<string, object>) entry["user"];
			var userId = (string) user["id"];
			
			scoreList.Add(entry);
		}
		for(int i=0; i<scoreList.Count; i++)
		{
			var entry = (Dictionary<string, object>) scoreList[i];
			var user = (Dictionary<string, object>) entry["user"];
			
			var userName = (string) user["name"];
			var userScore = string.Empty + entry["score"];
			var userId = (string)user["id"];
			
			// Only the entry whose id matches the logged-in player counts; with no match, nothing
			// is submitted. The larger score wins: stored 120 against server 90 submits "120",
			// while stored 120 against server 150 stores and submits "150". Equal scores take the
			// else branch.
			if(userId.Equals(AccessToken.CurrentAccessToken.UserId))
			{
				int highScore = PlayerPrefs.GetInt ("LeaderBoardScore", 0);
				Debug.Log("Leader Board Score : " + highScore + " User Score : " + userScore);
				if(highScore > int.Parse(userScore))
				{
					SubmitScore(highScore.ToString());
				}
				else
				{
					PlayerPrefs.SetInt ("LeaderBoardScore", int.Parse(userScore));
					SubmitScore(userScore);
				}
				break;
			}
		}
	}

	private void SubmitScore (string xp)
	{
		// The value is written locally before posting, so the stored high score matches what is
		// sent. int.Parse throws on text that is not a whole number.
		PlayerPrefs.SetInt ("LeaderBoardScore", int.Parse(xp));
		Dictionary<string, string> scoreData = new Dictionary<string, string>();

		scoreData["score"] = xp;

		FB.API("/me/scores", HttpMethod.POST, ScoreSubmitCallback, scoreData);
	}
	private void ScoreSubmitCallback(IResult result)
	{
		if (result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else
		{
			lastResponse = "Score Submitted Successfully";

			// On success with scoreSubmitClicked set, handling ends here. Otherwise
			// leaderboardClicked triggers a fresh score fetch handled by getLeaderBoardData.
			if(scoreSubmitClicked)
			{
				return;
			}

			if(leaderboardClicked)
			{
				FB.API("/app/scores?fields=score", HttpMethod.GET, getLeaderBoardData);
			}
		}
	}

	public void FBShareScreenShot()
	{
		Debug.Log("Facebook LoggedIn........." + FB.IsLoggedIn);
		if(FB.IsLoggedIn)
		{
			Debug.Log("Is Facebook LoggedIn........." + FB.IsLoggedIn);
			StartCoroutine(TakeScreenshotAndShareIt());
		}
		else
		{
			Debug.Log("Else Facebook LoggedIn........." + FB.IsLoggedIn);
			FBLogin();
		}
	}

	public void getLeaderBoardData(IResult result)
	{
		// The flag is cleared first, so it resets even when the request failed.
		leaderboardClicked = false;

		if (result.Error != null)
		{
			return;
		}
		
		List<object> scoreList = new List<object>();

		var scoreRankList = Util.DeserializeScores(result.RawResult);

		foreach (object score in scoreRankList)
		{
			var entry = (Dictionary<string, object>) score;
			scoreList.Add(entry);
		}
	}
}
