using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using DG.Tweening;

using System.IO;
using UnityEngine.Networking;

using GoogleMobileAds.Api;

public class TitleMgr : MonoBehaviour
{
    public SoundMgr soundMgr;

    public Image fadeImg;

    public Image ruleImg;
    public Button ruleBtn;

    public Text fadeText;

    public GameObject hariHObj;
    public GameObject hariMObj;

    public GameObject clockObj;
    public GameObject hurikoObj;

    public GameObject btnsInit;
    public GameObject btnsConf;

    public Image[] imgsInit;
    public Image[] imgsConf;

    public Image skipImg;
    public Button skipBtn;

    public GameObject layerInit;
    public GameObject layerConfirm;

    public GameObject layerOpening;

    private float time = 0.0f;
    private float maxTime = 3.0f;

    public string[] messStrs;
    public Text messText;
    public Button messBtn;
    private int messIndex = 0;

    private int haIndex = 0;

    private int hurikoSound = 0;

    void Start()
    {
        messStrs = new [] {
            "よく気が付いたら部屋に閉じ込められる人がいるらしいが、",
            "その話を聞くたびに、そんなわけないと思っていた。",
            "まさか自分が同じ状況になるとは。。。",
            "ここはどこだ？　あれからどれくらいの時間がたったのだろう・・・"
        };
        messText.text = messStrs[0];
        messText.color = new Color(1, 1, 1, 0);
        layerOpening.gameObject.SetActive(false);
        messBtn.gameObject.SetActive(false);
        ruleImg.gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("GETAD", 0) == 0)
        {
            setAd();
            if (PlayerPrefs.GetInt("MOVE", 0) == 0)
            {
                StartCoroutine("LoadPng");
                PlayerPrefs.SetInt("MOVE", 1);
            }
        }
        else
        {
            PlayerPrefs.SetInt("GETAD", 0);
        }

        skipImg.color = new Color(1, 1, 1, 0);
        skipBtn.gameObject.SetActive(false);

        layerConfirm.gameObject.SetActive(false);
        fadeImg.gameObject.SetActive(true);
        fadeImg.DOColor(new Color(0, 0, 0, 0), 3.0f).SetDelay(1.5f).OnComplete(
            () => {
                fadeImg.gameObject.SetActive(false);
            }
        );
    }

    public void PushBtn(string str)
    {
        soundMgr.playSE(SoundMgr.INIT_CLICK);

        if (str == "HAJIME")
        {
            if (PlayerPrefs.GetInt("INIT", 0) == 0)
            {
                StartCoroutine(initAnime(true));
            }
            else
            {
                layerInit.gameObject.SetActive(false);
                layerConfirm.gameObject.SetActive(true);
            }
        }
        else if (str == "TUDUKI")
        {
            if (PlayerPrefs.GetInt("INIT", 0) == 0)
            {
                StartCoroutine(initAnime(true));
            }
            else
            {
                GoNext(false);
            }
        }
        else if (str == "OTHER")
        {
            string url = string.Empty;
#if UNITY_EDITOR
            url = "https://games.example/escape01";
#elif UNITY_ANDROID
            url = "market://search?q=pub:ExampleStudio";
#elif UNITY_IPHONE
            url = "itms-apps://itunes.com/apps/examplestudio";
#endif
            Application.OpenURL(url);
        }
        else if (str == "YES")
        {
            StartCoroutine(initAnime(false));
        }
        else if (str == "NO")
        {
            layerConfirm.gameObject.SetActive(false);
            layerInit.gameObject.SetActive(true);
        }
        else if (str == "MESS")
        {
            messBtn.gameObject.SetActive(false);
            messIndex++;
            if (messIndex == 1)
            {
                messText.text = messStrs[1];
            }
            else if (messIndex == 2)
            {
                messText.text = messStrs[2];
            }
            else if (messIndex == 3)
            {
                messText.text = messStrs[3];
            }
            StartCoroutine(messAnime());
        }
        else if (str == "RULE")
        {
            ruleBtn.gameObject.SetActive(false);
            SceneManager.LoadScene("GameScene");
        }
        else if (str == "SKIP")
        {
            GoNext(true);
        }
    }

    private void GoNext(bool initFlg)
    {
        PlayerPrefs.SetInt("INIT", 1);
        if (initFlg)
        {
            int tmpSound = PlayerPrefs.GetInt("SOUND", 0);
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("SOUND", tmpSound);
            PlayerPrefs.SetInt("INIT", 1);

            PlayerPrefs.SetInt("GAME_TIME", 0);
            PlayerPrefs.SetInt("CLEAR", 0);
        }
        else
        {
            layerInit.gameObject.SetActive(false);

            hariHObj.gameObject.transform.DORotateQuaternion(Quaternion.Euler(0, 0, -150), 0.3f);
            hariMObj.gameObject.transform.DORotateQuaternion(Quaternion.Euler(0, 0, 0), 0.3f);
        }
        fadeImg.gameObject.SetActive(true);
        fadeImg.DOColor(new Color(0, 0, 0, 1), 2.0f).SetDelay(1.0f).OnComplete(
            () => {
                if (PlayerPrefs.GetInt("CLEAR", 0) == 1)
                {
                    SceneManager.LoadScene("EndingScene");
                }
                else
                {
                    if (initFlg)
                    {
                        ruleImg.gameObject.SetActive(true);
                    }
                    else
                    {
                        SceneManager.LoadScene("GameScene");
                    }
                }
            }
        );
    }

    IEnumerator initAnime(bool isInit)
    {
        if (isInit)
        {
            btnsInit.gameObject.SetActive(false);
            imgsInit[0].DOColor(new Color(1, 1, 1, 0), 1.0f).SetDelay(0.0f);
            imgsInit[1].DOColor(new Color(1, 1, 1, 0), 1.0f).SetDelay(0.25f);
            imgsInit[2].DOColor(new Color(1, 1, 1, 0), 1.0f).SetDelay(0.5f);
            imgsInit[3].DOColor(new Color(1, 1, 1, 0), 1.0f).SetDelay(0.75f);
        }
        else
        {
            btnsConf.gameObject.SetActive(false);
            imgsConf[0].DOColor(new Color(1, 1, 1, 0), 1.0f).SetDelay(0.0f);
            imgsInit[1].DOColor(new Color(1, 1, 1, 0), 1.0f).SetDelay(0.25f);
            imgsConf[1].DOColor(new Color(1, 1, 1, 0), 1.0f).SetDelay(0.5f);
            imgsConf[2].DOColor(new Color(1, 1, 1, 0), 1.0f).SetDelay(0.75f);
        }

        yield return new WaitForSeconds(2);

        hariHObj.gameObject.transform.DORotateQuaternion(Quaternion.Euler(0, 0, -150), 0.3f);
        hariMObj.gameObject.transform.DORotateQuaternion(Quaternion.Euler(0, 0, 0), 0.3f);

        soundMgr.playSE(SoundMgr.INIT_CLOCK);

        yield return new WaitForSeconds(2);

        skipImg.DOColor(new Color(1, 1, 1, 1), 1.0f).SetDelay(1.5f).OnComplete(
            () => {
                skipBtn.gameObject.SetActive(true);
            }
        );

        clockObj.gameObject.transform.DOLocalMoveY(381, 5.0f);
        
        yield return new WaitForSeconds(3);

        hurikoSound = 1;

        yield return new WaitForSeconds(3);

        layerOpening.gameObject.SetActive(true);

        yield return new WaitForSeconds(1);

        messText.DOColor(new Color(1, 1, 1, 1), 1.0f);

        yield return new WaitForSeconds(1);

        messBtn.gameObject.SetActive(true);
    }

    IEnumerator messAnime()
    {
        messText.color = new Color(1, 1, 1, 0);
        if (messIndex != 4)
        {
            yield return new WaitForSeconds(0.5f);
            messText.DOColor(new Color(1, 1, 1, 1), 1.0f);
            yield return new WaitForSeconds(1);
            messBtn.gameObject.SetActive(true);
        }
        else
        {
            GoNext(true);
        }
    }

    private void setAd()
    {
        string name = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        BannerView bannerView = new BannerView(name, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder()
            .Build();
        bannerView.LoadAd(request);
    }

    IEnumerator LoadPng()
    {
        var path = Application.streamingAssetsPath + "/icon.png";
        var www = new WWW(path);
        yield return www;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/icon.png", www.bytes);
    }

    void Update()
    {
        if (time >= 0)
        {
            time += Time.deltaTime;
            hurikoObj.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 8.5f * Mathf.Sin(time / maxTime * Mathf.PI * 2.0f));
            if (time > maxTime)
            {
                time = 0;
                hurikoObj.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }

            if (hurikoSound != 0)
            {
                if (time > maxTime * 0.2f && time < maxTime * 0.7f && hurikoSound == 1)
                {
                    hurikoSound = 2;
                    soundMgr.playSE(SoundMgr.INIT_HURIKO);
                }
                else if (time > maxTime * 0.7f && hurikoSound == 2)
                {
                    soundMgr.playSE(SoundMgr.INIT_HURIKO);
                    hurikoSound = 1;
                }
            }
            
        }
    }
}
