using UnityEngine;

[System.Serializable]
public class enterYourName : MonoBehaviour
{
    public GUISkin MenuSkin;
    public static string UserName = "Enter Your Name";
    private string Empty = System.String.Empty;
    public static bool Edited;
    private bool JustStarted = true;
    public bool ChangePlayer;
    private Rect windowRect;

    public void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so this branch writes default music,
        // sound and coin values when NotFirstRUN was never stored.
        if (PlayerPrefs.GetInt("NotFirstRUN") == 0)
        {
            PlayerPrefs.SetInt("VolMusic", 1);
            PlayerPrefs.SetInt("VolSound", 1);
            PlayerPrefs.SetInt("Coins", 0);
        }
        else
        {
            // With ChangePlayer set, the saved name is loaded for editing; otherwise the scene is
            // left at once, to Menu_Main when a nonzero PlayerID is stored.
            if (ChangePlayer)
                UserName = PlayerPrefs.GetString("UserName");
            else
            {
                if (PlayerPrefs.GetInt("PlayerID") != 0)
                    Application.LoadLevel("Menu_Main");
                else
                    Application.LoadLevel("Menu_Register");
            }
        }
    }

    public void Start()
    {
        // Integer division puts the window at two fifths of the screen height with full width and
        // one fifth of the height, e.g. a 1000-pixel screen gives y 400 and height 200.
        windowRect = new Rect(0, Screen.height / 5 * 2, Screen.width, Screen.height / 5);
    }

    public void OnGUI()
    {
        GUI.skin = MenuSkin;
        GUIStyle TextFieldStyle = MenuSkin.GetStyle("EmptyStyle");
        if (Time.time > 0.1f)
        {
            windowRect = GUI.Window(0, windowRect, PlayerName, System.String.Empty, TextFieldStyle);
        }
        // Clears the placeholder the first time the name field gains focus; Edited is static, so
        // it is not cleared again later.
        if (GUI.GetNameOfFocusedControl() == "username" && UserName == "Enter Your Name" && !Edited)
            UserName = System.String.Empty;
        if (UserName != "Enter Your Name")
            Edited = true;
    }

    public void PlayerName(int windowID)
    {
        GUI.skin.textField.fontSize = 0;

        GUI.SetNextControlName("Empty");
        // A zero-size, off-screen field that takes focus on the first frame, so the name field
        // does not start focused.
        Empty = GUI.TextField(new Rect(-10, 0, 0, 0), "Empty", 0);
        GUI.SetNextControlName("username");
        UserName = GUI.TextField(new Rect(0, 0, Screen.width, Screen.height / 5), UserName, 15);

        if (JustStarted)
        {
            GUI.FocusControl("Empty");
            JustStarted = false;
        }
    }
}
