/*
 * Stores the part of a deep link after "://" in PlayerPrefs under deeplinkcode, then asks the
 * GameSceneMaster, if found, to check it.
 */
using UnityEngine;

public class UnityDeeplinks : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {

    }

    public void onDeeplink(string deeplink)
    {
        if (!string.IsNullOrEmpty(deeplink))
        {
            string [] stringSeparators = new string[] { "://" };
            // Splitting at every "://" makes str[1] the text after the first separator; input
            // without one is ignored.
            string[] str = deeplink.Split(stringSeparators, System.StringSplitOptions.None);

            if (str.Length > 1)
            {
                string deepLinkStr = str[1];

                PlayerPrefs.SetString("deeplinkcode", deepLinkStr);

                GameObject go = GameObject.Find("SceneMaster");

                if (null != go)
                {
                    GameSceneMaster sceneMaster = go.GetComponent<GameSceneMaster>();

                    if (null != sceneMaster)
                    {
                        sceneMaster.CheckDeeplink();
                    }
                }
            }
        }
    }
}
