/*
 * Shows Unity Ads videos and reacts to the result by switching the booster panels held by
 * btnComandos, playing a sound from SoundController and, on a completed view, adding booster
 * counts in PlayerPrefs. Start finds both scene objects and disables playVideo. esperaCarregarAdv
 * then polls Advertisement.IsReady every frame and enables the button once an ad is ready. ShowAds
 * shows the ad and sends its outcome to HandleShowResult through the ShowOptions callback, which
 * indexes paineisBoosters up to 2 and somAcontecimentos up to 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.UI;

public class AdsController : MonoBehaviour {
    
    btnComandos btncomandos;
    SoundController soundController;
    
    public Button playVideo;

    // Use this for initialization
    void Start () {
        // FindObjectOfType returns null when no such object exists, and HandleShowResult uses both
        // references without checks.
        btncomandos = FindObjectOfType(typeof(btnComandos)) as btnComandos;
        soundController = FindObjectOfType(typeof(SoundController)) as SoundController;
        print("inicializou ads");
        // The button stays disabled until ShowAdWhenReady finds a ready ad.
        playVideo.interactable = false;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowAds(string zoneId)
    {
        // An empty string, such as one from an inspector button event, is passed on to
        // Advertisement.Show as null.
        if (string.IsNullOrEmpty(zoneId))
        {
            zoneId = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(zoneId, options);
    }

    void HandleShowResult(ShowResult result)
    {

        // Failed and Skipped do the same thing: show paineisBoosters[2] and play
        // somAcontecimentos[1]. Finished shows paineisBoosters[1], plays somAcontecimentos[0] and
        // grants the reward.
        switch (result)
        {
            case ShowResult.Failed:
                foreach (GameObject go in btncomandos.paineisBoosters)
                {
                    go.SetActive(false);
                }
                btncomandos.paineisBoosters[2].SetActive(true);
                soundController.AudioFX.PlayOneShot(soundController.somAcontecimentos[1]);
                break;
            case ShowResult.Skipped:
                foreach (GameObject go in btncomandos.paineisBoosters)
                {
                    go.SetActive(false);
                }
                btncomandos.paineisBoosters[2].SetActive(true);
                soundController.AudioFX.PlayOneShot(soundController.somAcontecimentos[1]);
                break;
            case ShowResult.Finished:
                foreach (GameObject go in btncomandos.paineisBoosters)
                {
                    go.SetActive(false);
                }
                btncomandos.paineisBoosters[1].SetActive(true);
                soundController.AudioFX.PlayOneShot(soundController.somAcontecimentos[0]);

                //recompensa: boosters extras, limitados a 99
                if (PlayerPrefs.GetInt("qtdboosterTempo") < 99)
                {
                    // The key reads as 0 when missing, so the first reward stores 3. From 98 the
                    // add gives 101, and the next check clamps it to 99. At 99 or more the outer
                    // check skips the add.
                    PlayerPrefs.SetInt("qtdboosterTempo", PlayerPrefs.GetInt("qtdboosterTempo") + 3);
                    if (PlayerPrefs.GetInt("qtdboosterTempo") > 99)
                    {
                        PlayerPrefs.SetInt("qtdboosterTempo", 99);

                    }
                }

                // Same add-then-clamp rule, with 2 per completed ad.
                if (PlayerPrefs.GetInt("qtdboosterAlternativa") < 99)
                {
                    PlayerPrefs.SetInt("qtdboosterAlternativa", PlayerPrefs.GetInt("qtdboosterAlternativa") + 2);
                    if (PlayerPrefs.GetInt("qtdboosterAlternativa") > 99)
                    {
                        PlayerPrefs.SetInt("qtdboosterAlternativa", 99);

                    }
                }

                // Same add-then-clamp rule, with 1 per completed ad.
                if (PlayerPrefs.GetInt("qtdboosterImgCompletar") < 99)
                {
                    PlayerPrefs.SetInt("qtdboosterImgCompletar", PlayerPrefs.GetInt("qtdboosterImgCompletar") + 1);
                    if (PlayerPrefs.GetInt("qtdboosterImgCompletar") > 99)
                    {
                        PlayerPrefs.SetInt("qtdboosterImgCompletar", 99);

                    }
                }

                break;
        }
    }


    public void esperaCarregarAdv()
    {
        // Started by name, so StopCoroutine("ShowAdWhenReady") can stop the wait.
        StartCoroutine("ShowAdWhenReady");
    }

    //Coroutine que espera o anuncio ficar pronto e entao libera o botao de video
    IEnumerator ShowAdWhenReady()
    {
        // Yielding null resumes once per frame. There is no timeout, so the loop runs until an ad
        // is ready or the object is destroyed.
        while (!Advertisement.IsReady())
        {
            yield return null;
        }
            playVideo.interactable = true;
    }



}
