/*
 * Start screen that creates the framework from "Prefab/Framework" and waits for its load event
 * before the start button can load HomeScene.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class StartSceneView : MonoBehaviour
{
    private Button startSceneViewBtn;
    public Text text;
    private bool loadSuccess;

    private void Start()
    {
        startSceneViewBtn = transform.Find("StartSceneView").GetComponent<Button>();
        text = transform.Find("StartSceneView/Text").GetComponent<Text>();
        // Subscribed before loading reports back; the start button gets its handler only on SUCCESS.
        ZendaRaFramework.Create("Prefab/Framework").loadEvent += LoadEventSuccess;
        loadSuccess = false;
    }

    private void Update()
    {
    }

    private void LoadEventSuccess(LoadEvenetType obj)
    {
        // SUCCESS gives the button its click handler and shows the text, and NETWORK_TIMEOUT
        // replaces the text. loadSuccess is set for any event type.
        if (obj == LoadEvenetType.SUCCESS)
        {
            startSceneViewBtn.onClick.AddListener(LoadScreenToHomeScene);
            text.gameObject.SetActive(true);
        }
        else if (obj == LoadEvenetType.NETWORK_TIMEOUT)
        {
            text.text = "Request timeout";
        }
        loadSuccess = true;
    }

    private void LoadScreenToHomeScene()
    {
        Debugx.Log("LoadScene");
        // Plays the click tone, then asks SMSceneManager to load HomeScene.
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
    }
}
