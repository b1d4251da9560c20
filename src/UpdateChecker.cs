/*
 * Shows the running version and asks a web server for the latest one. CheckForUpdates, started
 * from Start, reveals the hidden update button when the fetched text differs from
 * Application.version.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class UpdateChecker : MonoBehaviour

{
    [SerializeField] GameObject updateButton;
    [SerializeField] TMP_Text versionText;
    [SerializeField] string versionTextUrl;
    [SerializeField] TMP_Text updateWarningText;
    
    void Start()
    {
        updateButton.SetActive(false);
        // This address replaces any value set in the inspector.
        versionTextUrl = "http://www.game-updates.example/downloads/windows/game-version.txt";
        versionText = versionText.GetComponent<TMP_Text>();
        versionText.SetText("Version: " + Application.version, true);
        StartCoroutine(CheckForUpdates());

    }
    IEnumerator CheckForUpdates()
    {
        using UnityWebRequest request = UnityWebRequest.Get(versionTextUrl);
        yield return request.SendWebRequest();
        if (request.isNetworkError || request.isHttpError)
        {
            print(request.error);
        }
        else
        {
            string currentGameVersion = request.downloadHandler.text;
            // The text is compared exactly, without trimming, so any difference, even extra
            // whitespace, shows the button; a failed request only logs and leaves it hidden.
            if(Application.version != currentGameVersion)
            {
                updateButton.SetActive(true);
            }
        }

    }

    public void OpenWebsite()
    {
        Application.OpenURL("https://www.game-updates.example");
    }

}
