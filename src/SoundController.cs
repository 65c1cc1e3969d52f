/*
 * Keeps one set of audio sources alive across scene loads and sets their mute and volume from
 * saved player preferences. Start first applies those preferences. It then plays the opening
 * jingle on AudioInicial and, after the delay read from a pretitulo object, starts the first music
 * track on AudioMusic. Other scripts find it with FindObjectOfType and play clips on AudioFX,
 * either directly or through playAcerto and playErro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour
{

    public AudioSource AudioMusic;
    public AudioSource AudioFX;
    public AudioSource AudioInicial;

    public AudioClip vinhetaInicial;

    public AudioClip somAcerto;
    public AudioClip somErro;
    public AudioClip somBtnGeral;
    public AudioClip somBtnBoosters;
    public AudioClip somBtnTemas;
    public AudioClip somBtnFinal;
    public AudioClip somApitoFinal;
    public AudioClip somApitoKickOff;
    public AudioClip somVuvuzela;
    public AudioClip somDestrava;
    public AudioClip somNotification;

    public AudioClip[] musicas;
    public AudioClip[] vinhetaEstrelas;
    public AudioClip[] vinhetaTrofeus;
    public AudioClip[] somAcontecimentos;

    private pretitulo pretitulo;

    void Awake()
    {
        // Keeps this object and its audio sources when a new scene loads, so the music goes on
        // playing across scenes.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        carregarPreferencias();
        pretitulo = FindObjectOfType(typeof(pretitulo)) as pretitulo;

       AudioInicial.PlayOneShot(vinhetaInicial);

        // The coroutine is started by name, so renaming esperar stops the music from starting
        // without any compile error.
        StartCoroutine("esperar");

       
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void playAcerto()
    {
        AudioFX.PlayOneShot(somAcerto);
    }

    public void playErro()
    {
        AudioFX.PlayOneShot(somErro);
    }

    IEnumerator esperar()
    {
        yield return new WaitForSeconds(pretitulo.tempoEspera);
        AudioMusic.clip = musicas[0];
        AudioMusic.Play();
    }

    void carregarPreferencias()
    {
        // GetInt returns 0 for a missing key, so the defaults are written only on the first run or
        // after the preferences are cleared.
        if (PlayerPrefs.GetInt("valoresDefault") == 0)
        {
            PlayerPrefs.SetInt("valoresDefault", 1);
            PlayerPrefs.SetFloat("volMusic", 0.6f);
            PlayerPrefs.SetFloat("volFX", 0.8f);
            PlayerPrefs.SetInt("onOffMusic", 1);
            PlayerPrefs.SetInt("onOffFX", 1);
        }

        float VolMusica = PlayerPrefs.GetFloat("volMusic");
        float volSom = PlayerPrefs.GetFloat("volFX");
        int onoffmusic = PlayerPrefs.GetInt("onOffMusic");
        int onoffsom = PlayerPrefs.GetInt("onOffFX");

        bool musicaLigada = false;
        bool somLigado = false;

        if (onoffmusic == 1)
        {
            musicaLigada = true;
        }

        if (onoffsom == 1)
        {
            somLigado = true;
        }

        // A stored 1 means enabled, so a source is muted only when its flag stays false.
        AudioMusic.mute = !musicaLigada;
        AudioFX.mute = !somLigado;

        AudioMusic.volume = VolMusica;
        AudioFX.volume = volSom;
    }


}
