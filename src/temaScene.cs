/*
 * Drives a theme-selection screen whose state lives in PlayerPrefs: the current page index, the
 * chosen theme id, star and trophy totals, the reached category and first-run booster counts.
 * Start hides every theme page except the saved one and grants the starting boosters once. It then
 * finds the persistent SoundController, shows the totals and works out the player's category.
 * Paging, playing, the how-to-play panels and the category popup are driven by public methods
 * wired to UI buttons, most of which play the general click sound through the shared
 * SoundController.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class temaScene : MonoBehaviour
{

    [Header("Configuração dos Temas e Botões")]
    public Text nomeTemaTxt;
    public Text tituloDaPagina;
    public Image imgTema;
    public Button btnJogar;
    public GameObject[] btnPaginacao;
    public GameObject[] painelTemas;
    public GameObject painelBtnsTxtsMisc;
    public GameObject painelConquistas;
    public GameObject painelComoJogarTema;
    public GameObject painelComoJogarFinal;

    /// <summary>
    /// True when there is more than one theme page; decides whether the paging buttons are shown.
    /// </summary>
    private bool ativarBtnPagina;
    private int idPagina;

    [Header("Configuração das Categorias")]
    public Sprite[] categoriaSprites;
    public Image categoriaImg;
    public string[] categoria;
    public Text categoriaTxt;

    public int somaEstrelas;
    public int somaTrofeus;
    public Text somaEstrelasTxt;
    public Text somaTrofeusTxt;

    [Header("Configuração do Painel Muda Categoria")]
    public GameObject painelCategorias;
    public Sprite[] categoriaSpritePainel;
    public Image categoriaImgPainel;
    public string[] categoriaPainel;
    public Text categoriaTxtPainel;
    public string[] proximaCategoria;
    public Text proximaCategoriaTxt;
    /// <summary>
    /// Tier being promoted to; it indexes categoriaSpritePainel, categoriaPainel and
    /// proximaCategoria, so each of them needs at least six entries.
    /// </summary>
    private int numCategoria;

    private SoundController soundcontroller;

    // Start is called before the first frame update
    void Start()
    {
        onOffBtnsPaineis();
        verificaPrimeiraVez();
        // Looked up after the other setup calls but before changeCategoria, which needs it to play
        // the promotion sound.
        soundcontroller = FindObjectOfType(typeof(SoundController)) as SoundController;

        somaEstrelasTxt.text = PlayerPrefs.GetInt("somaEstrelas").ToString();
        somaTrofeusTxt.text = PlayerPrefs.GetInt("somaTrofeus").ToString();

        changeCategoria();
    }


    // Update is called once per frame
    void Update()
    {
        // Runs every frame and overrides onOffBtnsPaineis for the first paging button, hiding it
        // whenever the saved page is 0, even when several pages exist.
        if(PlayerPrefs.GetInt("idPagina") == 0)
        {
            btnPaginacao[0].SetActive(false);
        }
        else
        {
            btnPaginacao[0].SetActive(true);
        }
    }

    void onOffBtnsPaineis()
    {
        btnJogar.interactable = false;

        foreach (GameObject go in painelTemas)
        {
            go.SetActive(false);

        }

        // The saved page index must be below painelTemas.Length; a missing key gives page 0.
        painelTemas[ PlayerPrefs.GetInt("idPagina")].SetActive(true);
        
        // For example, three panels show the paging buttons and a single panel hides them.
        if(painelTemas.Length>1)
        {
            ativarBtnPagina = true;
        }
        else
        {
            ativarBtnPagina = false;
        }
        foreach (GameObject go in btnPaginacao)
        {
            go.SetActive(ativarBtnPagina);

        }

    }

    public void jogar()
    {
        int idTema = PlayerPrefs.GetInt("idTema");
        soundcontroller.AudioFX.PlayOneShot(soundcontroller.somBtnGeral);

        // 0 means no theme is chosen, so only the click plays; otherwise the scene named after the
        // id loads, e.g. idTema 5 loads scene "5".
        if (idTema != 0)
        {
            SceneManager.LoadScene(idTema.ToString());
        }
    }

    public void btnPagina(int i)
    {
        soundcontroller.AudioFX.PlayOneShot(soundcontroller.somBtnGeral);

        idPagina = PlayerPrefs.GetInt("idPagina");
        idPagina += i;
        // Wraps past the last page back to the first: with three panels, page 2 plus 1 gives 3,
        // which becomes 0.
        if (idPagina >= painelTemas.Length)
        {
            btnPaginacao[0].SetActive(true);
            idPagina = 0;
        }
        

        PlayerPrefs.SetInt("idPagina", idPagina);


        // Changing page clears the shown theme selection, restoring placeholder texts and an
        // invisible empty image and disabling play until a theme is picked again.
        btnJogar.interactable = false;
        tituloDaPagina.text = "Título";
        nomeTemaTxt.text = "Nome do Tema";
        imgTema.sprite = null;
        imgTema.color = Color.clear;
        foreach (GameObject go in painelTemas)
        {
            go.SetActive(false);

        }

        painelTemas[idPagina].SetActive(true);
    }


    void changeCategoria()
    {
        // Tiers are tested from the highest down and each needs both a star and a trophy minimum;
        // e.g. 60 stars and 3 trophies fail 72/6 and 50/4 but pass 35/3, giving tier 3.
        if (PlayerPrefs.GetInt("somaEstrelas") >= 72 && PlayerPrefs.GetInt("somaTrofeus") >= 6)
        {
            categoriaTxt.text = categoria[5];
            categoriaImg.sprite = categoriaSprites[5];

            // The popup appears only when the saved tier is exactly one below this one, so each
            // promotion is shown and saved once; a player who skips a tier gets the label but no
            // popup and keeps the old saved tier.
            if (PlayerPrefs.GetInt("numCategoria") == 4)
            {
                numCategoria = 5;
                PlayerPrefs.SetInt("numCategoria", numCategoria);
                painelCategorias.SetActive(true);

                categoriaImgPainel.sprite = categoriaSpritePainel[numCategoria];
                categoriaTxtPainel.text = categoriaPainel[numCategoria];

                proximaCategoriaTxt.text = proximaCategoria[numCategoria];

                soundcontroller.AudioFX.PlayOneShot(soundcontroller.somAcontecimentos[4]);

            }

        }
        else if (PlayerPrefs.GetInt("somaEstrelas") >= 50 && PlayerPrefs.GetInt("somaTrofeus") >= 4)
        {
            categoriaTxt.text = categoria[4];
            categoriaImg.sprite = categoriaSprites[4];

            if (PlayerPrefs.GetInt("numCategoria") == 3)
            {
                numCategoria = 4;
                PlayerPrefs.SetInt("numCategoria", numCategoria);
                painelCategorias.SetActive(true);

                categoriaImgPainel.sprite = categoriaSpritePainel[numCategoria];
                categoriaTxtPainel.text = categoriaPainel[numCategoria];

                proximaCategoriaTxt.text = proximaCategoria[numCategoria];

                soundcontroller.AudioFX.PlayOneShot(soundcontroller.somAcontecimentos[4]);

            }
        }
        else if (PlayerPrefs.GetInt("somaEstrelas") >= 35 && PlayerPrefs.GetInt("somaTrofeus") >= 3)
        {
            categoriaTxt.text = categoria[3];
            categoriaImg.sprite = categoriaSprites[3];

            if (PlayerPrefs.GetInt("numCategoria") == 2)

            {
                numCategoria = 3;
                PlayerPrefs.SetInt("numCategoria", numCategoria);
                painelCategorias.SetActive(true);

                categoriaImgPainel.sprite = categoriaSpritePainel[numCategoria];
                categoriaTxtPainel.text = categoriaPainel[numCategoria];

                proximaCategoriaTxt.text = proximaCategoria[numCategoria];
                soundcontroller.AudioFX.PlayOneShot(soundcontroller.somAcontecimentos[4]);
            }

        }
        else if (PlayerPrefs.GetInt("somaEstrelas") >= 20 && PlayerPrefs.GetInt("somaTrofeus") >= 2)
        {
            categoriaTxt.text = categoria[2];
            categoriaImg.sprite = categoriaSprites[2];

            if (PlayerPrefs.GetInt("numCategoria") == 1)
            {
                numCategoria = 2;
                PlayerPrefs.SetInt("numCategoria", numCategoria);
                painelCategorias.SetActive(true);

                categoriaImgPainel.sprite = categoriaSpritePainel[numCategoria];
                categoriaTxtPainel.text = categoriaPainel[numCategoria];

                proximaCategoriaTxt.text = proximaCategoria[numCategoria];
                soundcontroller.AudioFX.PlayOneShot(soundcontroller.somAcontecimentos[4]);
            }
        }
        else if (PlayerPrefs.GetInt("somaEstrelas") >= 10 && PlayerPrefs.GetInt("somaTrofeus") >= 1)
        {
            categoriaTxt.text = categoria[1];
            categoriaImg.sprite = categoriaSprites[1];

            if (PlayerPrefs.GetInt("numCategoria") == 0)
            {
                numCategoria = 1;
                PlayerPrefs.SetInt("numCategoria", numCategoria);
                painelCategorias.SetActive(true);

                categoriaImgPainel.sprite = categoriaSpritePainel[numCategoria];
                categoriaTxtPainel.text = categoriaPainel[numCategoria];

                proximaCategoriaTxt.text = proximaCategoria[numCategoria];

                soundcontroller.AudioFX.PlayOneShot(soundcontroller.somAcontecimentos[4]);
            }
        }
        else if (PlayerPrefs.GetInt("somaEstrelas") >= 0 && PlayerPrefs.GetInt("somaTrofeus") >= 0)
        {
            categoriaTxt.text = categoria[0];
            categoriaImg.sprite = categoriaSprites[0];
        }

    }

    public void painelComoJogar(bool onOff)
    {
        soundcontroller.AudioFX.PlayOneShot(soundcontroller.somBtnGeral);


        int idP = PlayerPrefs.GetInt("idPagina");
        // Passing true hides the current page and surrounding panels while help shows; false
        // restores them.
        painelTemas[idP].SetActive(!onOff);
        painelConquistas.SetActive(!onOff);
        painelBtnsTxtsMisc.SetActive(!onOff);

        int idTema = PlayerPrefs.GetInt("idTema");

        // Theme ids above 100 get the final how-to-play panel, all others the theme one.
        if (idTema > 100)
        {
            painelComoJogarFinal.SetActive(onOff);
        }
        else
        {
            painelComoJogarTema.SetActive(onOff);
        }

    }

    void verificaPrimeiraVez()
    {
        // Runs only while the flag is unset, so the starting boosters of 3, 2 and 1 are granted
        // once.
        if (PlayerPrefs.GetInt("jogandoPrimeiraVez") == 0)
        {
            PlayerPrefs.SetInt("jogandoPrimeiraVez", 1);
            PlayerPrefs.SetInt("qtdboosterTempo", 3);
            PlayerPrefs.SetInt("qtdboosterAlternativa", 2);
            PlayerPrefs.SetInt("qtdboosterImgCompletar", 1);
            
        }
    }

    public void PainelCategOff()
    {

        // Closes the promotion popup without a click sound and without changing the saved tier.
        painelCategorias.SetActive(false);
    }

}
