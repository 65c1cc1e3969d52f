/*
 * Handles menu commands from buttons, toggles and sliders: it swaps panels, loads scenes, quits,
 * resets saved progress and applies audio settings to the scene's SoundController while saving
 * them to PlayerPrefs. Start finds SoundController and copies the saved volumes and mute flags
 * into the UI controls. alteraIdTemCtz must set idTemCtz before PainelTemCtzOn or txtPainelTemCtz,
 * because both index their arrays with it. While a confirmation is open, Time.timeScale is 0.
 * Closing it or calling concluiuReset sets it back to 1. AdsController also drives
 * paineisBoosters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class btnComandos : MonoBehaviour {

    [Header("Configuração de Painéis")]
    public GameObject painelMainMenu;
    public GameObject painelOptions;
    public GameObject painelConcluiuReset;
    public GameObject painelCreditos;
    public GameObject[] paineisNotas;
    public GameObject[] painelTemCtz;
    public Text[] painelTemCtzTxt;
    public GameObject[] paineisBoosters;

    [Header("Configuração de UI Music e FX")]
    public Toggle onOffFX;
    public Toggle onOffMusic;
    public Slider volumeMusic;
    public Slider volumeFX;
    SoundController soundController;
    /// <summary>
    /// Index shared by painelTemCtz and painelTemCtzTxt. It is 0 until alteraIdTemCtz runs.
    /// </summary>
    int idTemCtz;

    // Use this for initialization
    void Start () {
        soundController = FindObjectOfType(typeof(SoundController)) as SoundController;

        carregarPreferencias();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    //Carrega as preferencias do usuario
    void carregarPreferencias()
    {
        // Missing keys read as 0, so on a first run both volumes are 0 and both toggles are off.
        float volMusic = PlayerPrefs.GetFloat("volMusic");
        float volFX = PlayerPrefs.GetFloat("volFX");
        int onOffMusic1 = PlayerPrefs.GetInt("onOffMusic");
        int onOffFX1 = PlayerPrefs.GetInt("onOffFX");
        bool onOffM = false;
        bool onOffF = false;

        // Only a stored 1 counts as on; any other value leaves the toggle off.
        if (onOffMusic1 == 1)
        {
            onOffM = true;
        }
        if (onOffFX1 == 1)
        {
            onOffF = true;
        }

        // Each control is checked for null, so this works in scenes where some controls aren't
        // assigned.
        if (onOffMusic != null)
        {
            onOffMusic.isOn = onOffM;
        }
        if (onOffFX != null)
        {
            onOffFX.isOn = onOffF;
        }
        if (volumeMusic != null)
        {
            volumeMusic.value = volMusic;
        }
        if (volumeFX != null)
        {
            volumeFX.value = volFX;
        }

    }

    public void irParaCena(string nomeCena)
    {
        soundController.AudioFX.PlayOneShot(soundController.somBtnGeral);

        // The single & evaluates both sides. musicas[0] is restarted only for "titulo" or "temas"
        // and only when another clip is loaded, so a track already playing isn't cut off.
        if ((nomeCena == "titulo" || nomeCena == "temas") & soundController.AudioMusic.clip != soundController.musicas[0])
        {
            soundController.AudioMusic.clip = soundController.musicas[0];
            soundController.AudioMusic.Play();
        }
        SceneManager.LoadScene(nomeCena);


    }

    public void sair()
    {
        print("Saiu do Jogo");
        Application.Quit();
    }

    //Função para repetir a cena atual
    public void jogarNovamente()
    {
        // A missing key gives 0, and nothing loads. Otherwise the scene is named by the number,
        // e.g. 3 loads scene "3".
        int idTema = PlayerPrefs.GetInt("idTema");
        if (idTema != 0)
        {
            SceneManager.LoadScene(idTema.ToString());
        }
    }

    public void configuracoes(bool onOff)
    {
        soundController.AudioFX.PlayOneShot(soundController.somBtnGeral);
        painelMainMenu.SetActive(!onOff);
        painelOptions.SetActive(onOff);
    }

    public void creditos(bool onOff)
    {
        soundController.AudioFX.PlayOneShot(soundController.somBtnGeral);
        painelMainMenu.SetActive(!onOff);
        painelCreditos.SetActive(onOff);
    }

    public void zerarJogo()
    {
        soundController.AudioFX.PlayOneShot(soundController.somBtnGeral);
        // The audio settings are read before DeleteAll and written back afterwards, so only they
        // survive the reset. Booster counts and idTema are erased.
        float volMusic = PlayerPrefs.GetFloat("volMusic");
        float volFX = PlayerPrefs.GetFloat("volFX");
        int onOffMusic_ = PlayerPrefs.GetInt("onOffMusic");
        int onOffFX_ = PlayerPrefs.GetInt("onOffFX");

        PlayerPrefs.DeleteAll();
        print("Resetou Jogo");

        PlayerPrefs.SetInt("valoresDefault", 1);
        PlayerPrefs.SetFloat("volMusic", volMusic);
        PlayerPrefs.SetFloat("volFX", volFX);
        PlayerPrefs.SetInt("onOffMusic", onOffMusic_);
        PlayerPrefs.SetInt("onOffFX", onOffFX_);
    }

    public void chamaPainelBoosters()
    {
        // Every booster and notas panel is hidden first, so only paineisBoosters[0] is left
        // visible.
        foreach (GameObject go in paineisBoosters)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in paineisNotas)
        {
            go.SetActive(false);
        }
        paineisBoosters[0].SetActive(true);
    }
    
    //liga o painel que confirma se o usuario tem certeza do resetgame
    public void alteraIdTemCtz(int idTC)
    {
        idTemCtz = idTC;
    }
    public void PainelTemCtzOn(bool temCertezaOn)
    {
        soundController.AudioFX.PlayOneShot(soundController.somBtnGeral);
        if (painelOptions != null)
        {
            painelOptions.SetActive(!temCertezaOn);
        }
        if (painelMainMenu != null)
        {
            painelMainMenu.SetActive(!temCertezaOn);
        }
        // Opens or closes the confirmation chosen by the last alteraIdTemCtz call.
        painelTemCtz[idTemCtz].SetActive(temCertezaOn);


        // A time scale of 0 stops time-based motion behind the confirmation. The value set here
        // stays until the panel is closed or concluiuReset runs.
        if (temCertezaOn)
        {
            Time.timeScale = 0;
        } else
        {
            Time.timeScale = 1;
        }
        
    }
    public void txtPainelTemCtz(string painelTxt)
    {
        // For example, "sair" gives "Tem certeza que você quer sair?".
        painelTemCtzTxt[idTemCtz].text = "Tem certeza que você quer " + painelTxt + "?";
    }

    public void concluiuReset(bool onOff2)
    {

        // Hides every confirmation panel whatever idTemCtz is, then unpauses time.
        foreach (GameObject go in painelTemCtz)
        {
            go.SetActive(false);
        }
        painelConcluiuReset.SetActive(onOff2);
        Time.timeScale = 1;
    }

    //Muta musica
    public void mutarMusica()
    {
        // Mute is the inverse of the toggle. It is saved as 1/0, the same encoding
        // carregarPreferencias reads.
        soundController.AudioMusic.mute = !onOffMusic.isOn;
        if (onOffMusic.isOn)
        {
            PlayerPrefs.SetInt("onOffMusic", 1);
        } else
        {
            PlayerPrefs.SetInt("onOffMusic", 0);
        }
    }
    //muta os fxs
    public void mutarFXs()
    {
        // Same as mutarMusica, but for the effects source and the "onOffFX" key.
        soundController.AudioFX.mute = !onOffFX.isOn;
        if (onOffFX.isOn)
        {
            PlayerPrefs.SetInt("onOffFX", 1);
        }
        else
        {
            PlayerPrefs.SetInt("onOffFX", 0);
        }

    }

    //Controle de volume
    public void volMusic()
    {
        // The slider value becomes the AudioSource volume and is saved under the key
        // carregarPreferencias reads.
        soundController.AudioMusic.volume = volumeMusic.value;
        PlayerPrefs.SetFloat("volMusic", volumeMusic.value);
    }
    public void volFX()
    {
        soundController.AudioFX.volume = volumeFX.value;
        PlayerPrefs.SetFloat("volFX", volumeFX.value);
    }

}
