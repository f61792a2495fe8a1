/*
 * Manages the Facebook login button and passes the Facebook token to AWSConnect so the wallet can
 * sync with Cognito. Start initialises the Facebook SDK if needed, and once the frame ends it
 * hides the button when a session already exists. The button is checked again after each scene
 * load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using DG.Tweening;

public class ProfileManager : MonoBehaviour {
    
    public GameObject facebookButton;

    public static ProfileManager Instance = null;
    private static List<string> readPermisions = new List<string>() { "public_profile", "email" };
    
    void Awake()
    {
        //Singleton        
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.Log("There is another instance manager destroying this one");
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }
        
    IEnumerator Start()
    {
        //Init
        if (!FB.IsInitialized)
            FB.Init(RefreshFacebookButton);
        
        yield return new WaitForEndOfFrame();

        RefreshFacebookButton();
    }
    
    void RefreshFacebookButton()
    {    
        bool loggedIn = FB.IsLoggedIn;

        facebookButton.SetActive(!loggedIn);  
    }
    
    void OnLevelWasLoaded()
    {
        if (facebookButton != null)
            RefreshFacebookButton();
    }    

    
    //login via facebook
    public void LogIn()
    {
        // A new login asks for the public_profile and email permissions and continues in
        // LoginCallback. An existing session goes straight to InitCognito, which returns at once
        // if it already ran.
        if (!FB.IsLoggedIn)
            FB.LogInWithReadPermissions(readPermisions, LoginCallback);
        else
        {
            //si ya está logeado, reiniciar datos de usuario desde AWS
            AWSConnect.Instance.InitCognito(AccessToken.CurrentAccessToken);
        }
    }    

    void LoginCallback(ILoginResult result)
    {
        //si se acaba de logear
        //si no se ha logeado antes

        if (FB.IsLoggedIn && result.AccessToken != null)
        {
            // Records under the ES2 key "FacebookAutomaticOn" that a Facebook login succeeded.
            ES2.Save<bool>(true, "FacebookAutomaticOn");

            AccessToken at = result.AccessToken;

            Debug.Log("User logged with token " + at.UserId);

            AWSConnect.Instance.InitCognito(at);
        }

        else
            Debug.Log("User cancelled login");

        RefreshFacebookButton();

        
    }
}
