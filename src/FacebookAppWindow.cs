/*
 * Drives a pop-up social login panel. Toggle shows or hides CenterAnchor, refuses to open it while
 * offline, and copies its visibility into the static IsActive that MainMenu checks before it
 * handles Escape. Start subscribes to the wrapper's login and sign-out callbacks, so the panel
 * contents change even while it is closed. Each opening calls UpdateWindowState, which swaps the
 * logged-in and logged-out containers and, when signed in, fills the name label and picture from
 * the wrapper's local user.
 */
using UnityEngine;

public class FacebookAppWindow : MonoBehaviour
{
    #region Fields
    public GameObject CenterAnchor;
    public Transform ScaleableContainer;
    public TweenScale ScaleTween;
    public GameObject LoggedInContainer;
    public GameObject LoggedOutContainer;

    public UILabel ProfileNameLabel;
    public UITexture ProfilePicture;
    #endregion

    #region Properties
    public static bool IsActive { get; set;  }
    #endregion

    #region Unity Methods
    private void Start()
    {
        FacebookWrap.Instance.LoginCallback += UpdateWindowState;
        FacebookWrap.Instance.SignoutCallback += SetSignOutState;
    }

    private void Update()
    {
        // Escape only closes the panel here; while it is hidden this component ignores the key,
        // and MainMenu's own Escape handling applies instead.
        if (!CenterAnchor.activeSelf)
            return;

        if (Input.GetKeyUp(KeyCode.Escape))
            Toggle();
    }
    #endregion

    #region Public Methods
    public void Toggle()
    {
        // Opening needs a connection but closing does not, so a panel opened online can still be
        // dismissed offline.
        if (!CenterAnchor.activeSelf && !NetworkTester.IsConnected())
            return;

        CenterAnchor.SetActive(!CenterAnchor.activeSelf);

        IsActive = CenterAnchor.activeSelf;
        if (CenterAnchor.activeSelf)
        {
            UpdateWindowState();
            ScaleTween.PlayForward();
        }
        else
        {
            // Rewinding on close makes the next PlayForward start again from the tween's initial
            // scale.
            ScaleTween.ResetToBeginning();
        }
    }

    public void OnPressingLoginBtn()
    {
        FacebookWrap.Instance.Login();
    }

    public void OnPressingSignOutBtn()
    {
        FacebookWrap.Instance.SignOut();
    }

    public void OnPressingFacebookPageBtn()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
    }
         
    public void OnScalingDone()
    {
        // Forces the container to unit scale whatever value the tween left it at.
        ScaleableContainer.localScale = Vector3.one;
    }
    #endregion

    #region Private Methods
    private void SetSignOutState()
    {
        // When signed out, display the 'login' button
        LoggedOutContainer.SetActive(true);
        LoggedInContainer.SetActive(false);
    }

    private void UpdateWindowState()
    {
        bool isLoggedIn = FacebookWrap.IsSignedIn;
        LoggedOutContainer.SetActive(!isLoggedIn);
        LoggedInContainer.SetActive(isLoggedIn);

        // The profile is shown only when the wrapper flag and the SDK's own login state agree; a
        // missing user record or first name triggers a fetch before the profile is read.
        if (isLoggedIn && FB.IsLoggedIn)
        {
            if (FacebookWrap.Instance.LocalUser == null || FacebookWrap.Instance.LocalUser.FirstName == null)
                FacebookWrap.Instance.FetchUserInfo();

            UpdateProfileInfo();
        }
    }

    private void UpdateProfileInfo()
    {
        if (!FacebookWrap.IsSignedIn)
            return;

        FacebookUser user = FacebookWrap.Instance.LocalUser;
        if (user.FirstName != null)
            ProfileNameLabel.text = user.FirstName;
        ProfilePicture.mainTexture = user.ProfilePicture;
        Debug.Log(user.ProfilePicture);
    }
    #endregion
}
