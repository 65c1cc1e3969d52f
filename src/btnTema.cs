using UnityEngine;

/// <summary>
/// Carried by each theme button: the click stores the chosen theme for the round and shows it on
/// the theme screen.
/// </summary>
public class btnTema : MonoBehaviour
{

    [Header("Configuração do Tema")]
    public int idTema;
    public string nomeTema;
    public string tituloTema;
    public Sprite imgTema;
    // Star thresholds on notaFinal's 0 to 10 scale.
    public int notaMinima1Estrela;
    public int notaMinima2Estrelas;

    public void escolherTema()
    {
        SoundController soundController = FindObjectOfType(typeof(SoundController)) as SoundController;
        temaScene temascene = FindObjectOfType(typeof(temaScene)) as temaScene;
        soundController.AudioFX.PlayOneShot(soundController.somBtnTemas);

        // idTema is also the name of the theme's scene.
        PlayerPrefs.SetInt("idTema", idTema);
        PlayerPrefs.SetString("nometema", nomeTema);
        PlayerPrefs.SetInt("notaMinima1Estrela", notaMinima1Estrela);
        PlayerPrefs.SetInt("notaMinima2Estrelas", notaMinima2Estrelas);

        temascene.nomeTemaTxt.text = nomeTema;
        temascene.tituloDaPagina.text = tituloTema;
        temascene.imgTema.sprite = imgTema;
        temascene.imgTema.color = Color.white;
        temascene.btnJogar.interactable = true;
    }
}
