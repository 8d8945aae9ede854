/*
 * Wraps the Facebook SDK. Awake initializes the SDK or, if it is already initialized, activates
 * the app, and the game's time is paused while the SDK's own UI covers the game. SignIn asks for
 * read permissions, and AuthCallback notifies a MenuMonster in the scene when login succeeds.
 * PostMsg shares the game's store link, and ShareCallback logs the outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class JFacebook : MonoBehaviour 
{
    public static JFacebook instance;

    /// <summary>
    /// These read permissions are requested at login.
    /// </summary>
    List<string> perms = new List<string>(){"public_profile","email","user_friends"};
    
    void Awake()
    {
        instance=this;
        if(!FB.IsInitialized)
        {
            // Passing OnHideUnity lets the SDK pause and resume the game around its own screens.
            FB.Init(InitCallback,OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }
    
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // The app is activated only after a successful init; a failure is only logged.
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }
    
    private void OnHideUnity(bool isGameShown)
    {
        if(!isGameShown)
        {
            // timeScale is set to exactly 0 or 1, so any other time scale in use is replaced when
            // the SDK UI closes.
            Time.timeScale=0;
        }
        else
        {
            Time.timeScale=1;
        }
    }
    
    public void PostMsg()
    {
        if(!isAlreadyConnected())
        {
            // Login runs asynchronously; ShareLink below is called at once without waiting for
            // AuthCallback.
            SignIn();
        }
        
        FB.ShareLink (
            contentTitle: string.Empty, 
            contentURL: new System.Uri("https://play.google.com/store/apps/details?id=galrinix.impossiblebuslicensetraining"),
            contentDescription: string.Empty, 
            photoURL: null,
            callback: ShareCallback
            );
    }
    
    public bool isAlreadyConnected()
    {
        return FB.IsLoggedIn;
    }
    
    public void SignOut()
    {
        FB.LogOut();
    }
    
    void AuthCallback(ILoginResult result)
    {
        // This tests FB.IsLoggedIn rather than the result, so every failed login, not just a
        // cancel, is logged as a cancel.
        if(FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
            
            Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
            if(FindObjectOfType<MenuMonster>())
            {
                FindObjectOfType<MenuMonster>().CallBackSignInFacebook();
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }
    
    public void SignIn()
    {
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }
    
    void ShareCallback (IShareResult result) 
    {
        // A cancel or an error is checked first; a share that returns no post id still counts as a
        // success.
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        } 
        else
        {
            Debug.Log("ShareLink success!");
        }
    }
}
