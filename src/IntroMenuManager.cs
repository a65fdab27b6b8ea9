/*
 * Drives the intro screen's Facebook sign-in and hands the signed-in user to the network layer.
 * Awake starts the Facebook SDK, or reports an app activation if it is already running, and wires
 * the login button. A click asks for read permissions, AuthCallback then requests the user's id,
 * names and email from the Graph API, and GetUserInfo copies the id and first name onto the
 * LogonNetworkManager found on NetworkManager before starting its client.
 */
using Facebook.Unity;
using Mirror;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IntroMenuManager : MonoBehaviour {

    public GameObject FbLogo;
    public GameObject NetworkManager;

    GameObject currentScreen;

    LogonNetworkManager logonManager;

    public Button LoginBtn;

    private string status = "Ready";

    void Awake() {

        // Skip the Facebook SDK on Linux players.
        if (Application.platform == RuntimePlatform.LinuxPlayer)
        {
            return;
        }

        // FB.Init completes asynchronously: InitCallback runs when it finishes, and OnHideUnity
        // runs whenever the SDK's own UI hides or reveals the game.
        if (!FB.IsInitialized) {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
            status = "FB.Init() called with " + FB.AppId;
        } else {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }

        LoginBtn.onClick.AddListener(() =>
        {
            this.CallFBLogin();
        });
    }

    // Start is called before the first frame update
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    private void InitCallback() {
        if (FB.IsInitialized) {
            FB.ActivateApp();
        } else {
            UnityEngine.Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown) {
        // The time scale is restored to 1 and not to any earlier value, so a slowed or paused game
        // resumes at normal speed.
        if (!isGameShown) {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        } else {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    public void CallFBLogin() {
        UnityEngine.Debug.Log("CallFBLogin");
        List<string> perms = new List<string>();
        perms.Add("public_profile");
        perms.Add("email");
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }

    private void AuthCallback(ILoginResult result) {
        // Success is judged from the SDK's login state rather than from the result object passed
        // in.
        if (FB.IsLoggedIn)
        {
            var aToken = AccessToken.CurrentAccessToken;
            UnityEngine.Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                UnityEngine.Debug.Log(perm);
            }

            // Only the alpha changes, to fully opaque, and the logo's colour channels are kept as
            // a visible sign of a completed login.
            if (FbLogo != null)
            {
                Image im = FbLogo.GetComponent<Image>();
                Color c = im.color;
                c.a = 1f;
                im.color = c;
            }

            UnityEngine.Debug.Log("AuthCallback");
            // The reply arrives in GetUserInfo, which builds the player identity from it.
            FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, GetUserInfo);
        }
        else
        {
            UnityEngine.Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// Field names match the JSON keys of the requested fields, which is how JsonConvert fills
    /// them.
    /// </summary>
    class FacebookUser
    {
        public string id;
        public string first_name;
        public string last_name;
        public string email;
    }

    /// <summary>
    /// An error is checked first, then the login state, and only then is the raw JSON parsed.
    /// </summary>
    private void GetUserInfo(IGraphResult result) {
        if (result.Error != null) {
            status = "Error Response:\n" + result.Error;
            UnityEngine.Debug.Log(status);
        }
        else if (!FB.IsLoggedIn) {
            status = "Login cancelled by Player";
        }
        else {
            FacebookUser user = JsonConvert.DeserializeObject<FacebookUser>(result.RawResult);

            // The component is fetched on each successful reply, and if NetworkManager carries
            // none, nothing further happens and no client starts.
            logonManager = NetworkManager.GetComponent<LogonNetworkManager>();
            if (logonManager != null)
            {
                logonManager.PlayerId = user.id;
                logonManager.PlayerName = user.first_name;
                logonManager.StartClient();
            }
        }
    }
}
