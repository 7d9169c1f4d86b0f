/*
 * Wires the attached Button so a click opens the Play Store listing for AndroidPackageName.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsButton : MonoBehaviour {
    public string AndroidPackageName;
    public string IOSPackageName;

	// Use this for initialization
	void Start () {
        Button button = GetComponent<Button>();
        // With no Button component, only a console message is printed and no click handler is
        // added.
        if(button != null) {
            button.onClick.AddListener(GoToRate);
        }else {
            print("does not have button");
        }
	}

    public void GoToRate() {
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + AndroidPackageName);
    }
}
