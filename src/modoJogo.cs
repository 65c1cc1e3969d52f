/*
 * Runs one round of a club quiz. At start it reads the theme, star thresholds and booster counts
 * from PlayerPrefs. It builds an order of club indices and fills four answer buttons with the
 * current club plus distinct distractors, at shuffled positions. Start calls montarlistaPerguntas
 * for the first question; after that each question goes responder, then chamarProximaPergunta
 * (which enables the next button), then proximaPergunta, which advances idResponder and rebuilds
 * the question or, past the last one, calls calcularNotaFinal. Update runs an optional countdown
 * and keeps booster buttons in step with counts and per-question flags. When alternComImg is false
 * the player sees an incomplete logo and picks a name; when it is true they see a name and pick a
 * logo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class modoJogo : MonoBehaviour
{

    [Header("Configuração dos Textos")]
    public Text nomeTema;
    /// <summary>
    /// Indexed by result panel: 0 to 3 by star count in name mode, 4 and 5 for the no-trophy and
    /// trophy panels in image mode, as calcularNotaFinal uses them. ResumoTxt and notaFinalTxt
    /// follow the same indexing.
    /// </summary>
    public Text[] nomeTemaPaineis;
    public Text perguntaTxt;
    public Text progressoTxt;
    public Text progressoTxt2;
    public Text mensagemTxt;
    public Text proximaTxt;
    public Text tempoEsgotadoTxt;
    public Text[] ResumoTxt;
    public Text[] notaFinalTxt;
    public Image perguntaImg;
    public Text nomeClubeTxt;

    [Header("Configuração das Barras")]
    public GameObject barraTempo;
    public GameObject relogioTempo;
    /// <summary>
    /// Shown only while the time booster is active for the current question.
    /// </summary>
    public GameObject relogioTempoBooster;
    /// <summary>
    /// corBarra1 is the normal timer colour; corBarra2 replaces it while the time booster slows the
    /// clock.
    /// </summary>
    public Color corBarra1;
    public Color corBarra2;


    [Header("Configuração dos Botões de Jogo")]
    public Button[] botoes;
    public Color corAcerto;
    public Color corErro;

    [Header("Configuração dos Botões de Controle")]
    public Button btnproximaPergunta;

    [Header("Configuração do Modo de Jogo")]
    public bool perguntasAleatorias;
    public bool alternComImg;
    public bool jogarComTempo;
    public bool mostrarCorreta;
    /// <summary>
    /// In random mode this is capped to nomesClubes.Length before valorQuestão is derived from it.
    /// </summary>
    public int qtdPerguntas;
    /// <summary>
    /// Distractors drawn per question number qtdalternativas - 1, and the option fill reads
    /// listaAlternBCD[0] to [2], so this must be at least 4 and no larger than nomesClubes.Length,
    /// or the drawing loops cannot finish.
    /// </summary>
    public int qtdalternativas;
    public float tempoResp;
    /// <summary>
    /// Number of blink cycles in mostrarAlternativaCorreta, each lasting 0.4 seconds.
    /// </summary>
    public int qtdPiscar;
    /// <summary>
    /// Question order as club indices. Each entry indexes nomesClubes, logos, logosIncompletas and
    /// correta in parallel.
    /// </summary>
    public List<int> listaNomes;
    /// <summary>
    /// Distractor club indices for the current question, in the order they fill options B, C and D.
    /// </summary>
    public List<int> listaAlternBCD;

    [Header("Configuração dos Nomes dos Clubes")]
    public string[] nomesClubes;
    public Sprite[] logos;
    public Sprite[] logosIncompletas;
    /// <summary>
    /// Answer letter per club, compared with the string passed to responder and mapped to a button
    /// index there.
    /// </summary>
    public string[] correta;
    public GameObject CompletouImgBooster;

    [Header("Configuração dos Textos Alternativas")]
    public Text altATxt;
    public Text altBTxt;
    public Text altCTxt;
    public Text altDTxt;

    [Header("Configuração de Imagens Alternativas")]
    public Image altAImg;
    public Image altBImg;
    public Image altCImg;
    public Image altDImg;

    [Header("Configuração dos Painéis")]
    public GameObject[] paineis;
    public GameObject[] paineisCup;
    public Button[] btnPaineisVoltar;

    [Header("Posicionamento dos Botões")]
    public float[] YpositionBtns;
    public float[] XpositionBtns;
    public GameObject[] botoesalternativas;
    /// <summary>
    /// Permutation of slot indices; button i is moved to slot Ypositionsorteado[i].
    /// </summary>
    public List<int> Ypositionsorteado;
    /// <summary>
    /// Overlay per answer button, shown by boosterAlternativa and hidden again when a question is
    /// set up.
    /// </summary>
    public GameObject[] AlternImgBooster;

    [Header("Configuração Boosters")]
    public int qtdboosterTempo;
    public int qtdboosterAlternativa;
    public int qtdboosterImgCompletar;
    public Button btnBoosterTempo;
    public Button btnBoosterAlternativa;
    public Button btnBoosterCompletarImg;
    public Text BoosterTempoTxt;
    public Text BoosterAlternativaTxt;
    public Text BoosterImgCompletarTxt;

    /// <summary>
    /// Index into listaNomes of the current question. The round ends when proximaPergunta moves it
    /// to qtdPerguntas.
    /// </summary>
    private int idResponder;
    /// <summary>
    /// Counts answers given. A timeout moves on without increasing it, so it can end below
    /// qtdPerguntas.
    /// </summary>
    private int qtdRespondida;
    private int qtdAcertos;
    private int idTema;
    private int idBtnCorreto;
    /// <summary>
    /// Thresholds on the 0 to 10 scale of notaFinal.
    /// </summary>
    private int notaMin1Estrela;
    private int notaMin2Estrelas;
    private int nEstrelas;
    private int nEstrelasOld;
    private int somaEstrelas;
    private int nTrofeus;
    private int nTrofeusOld;
    private int somaTrofeus;
    /// <summary>
    /// Fraction of answer time left, from 1 down to 0, used as the timer bar's X scale.
    /// </summary>
    private float percTempo;
    /// <summary>
    /// Elapsed answer time, already multiplied by boosterTimeFactor, so it advances more slowly
    /// while the booster is on.
    /// </summary>
    private float tempTime;
    private float notaFinal;
    /// <summary>
    /// Points per question, so that all correct answers add up to 10.
    /// </summary>
    private float valorQuestão;
    private float boosterTimeFactor;
    /// <summary>
    /// True from an answer until proximaPergunta. While it is true the timer stops in Update and
    /// responder ignores further clicks.
    /// </summary>
    private bool exibindoCorreta;
    private bool alternrepeat;
    /// <summary>
    /// These three flags mark a booster as used on the current question; Update keeps its button
    /// disabled while the flag is set.
    /// </summary>
    private bool btnImgCompletarOn;
    private bool btnTempoOn;
    private bool btnAlternativaOn;
    /// <summary>
    /// Disables all three booster buttons once the question is answered or timed out.
    /// </summary>
    private bool desligarBtnsBooster;

    private SoundController soundController;

    void Start ()
	{
        // Update and most methods use soundController without a check, so the scene needs a
        // SoundController.
        soundController = FindObjectOfType (typeof (SoundController)) as SoundController;

        //atribuindo as posições dos botoes de alternativas.
        YpositionBtns [0] = botoesalternativas [0].transform.localPosition.y;
        YpositionBtns [1] = botoesalternativas [1].transform.localPosition.y;
        YpositionBtns [2] = botoesalternativas [2].transform.localPosition.y;
        YpositionBtns [3] = botoesalternativas [3].transform.localPosition.y;

        // X positions are used only in image mode, where buttons move on both axes.
        XpositionBtns [0] = botoesalternativas [0].transform.localPosition.x;
        XpositionBtns [1] = botoesalternativas [1].transform.localPosition.x;
        XpositionBtns [2] = botoesalternativas [2].transform.localPosition.x;
        XpositionBtns [3] = botoesalternativas [3].transform.localPosition.x;
        //fim atribuindo as posições dos botoes de alternativas.

        //pegando dados da dificuldade
        idTema = PlayerPrefs.GetInt("idTema");
        // PlayerPrefs.GetInt returns 0 for a missing key. With a threshold of 0 every score
        // reaches at least that star level.
        notaMin1Estrela = PlayerPrefs.GetInt("notaMinima1Estrela");
        notaMin2Estrelas = PlayerPrefs.GetInt("notaMinima2Estrelas");
        //fim pegando dados da dificuldade

        //Configuração do tema e nome
        nomeTema.text = PlayerPrefs.GetString("nometema");
        //Fim da Configuração do tema e nome

        //pegando a quantidade de boosters do jogador
        qtdboosterTempo = PlayerPrefs.GetInt("qtdboosterTempo");
        // These counts are mirrored to PlayerPrefs each time a booster is spent.
        qtdboosterAlternativa = PlayerPrefs.GetInt("qtdboosterAlternativa");
        qtdboosterImgCompletar = PlayerPrefs.GetInt("qtdboosterImgCompletar");
        //fim pegando a quantidade de boosters do jogador

        //Configurando a mensagem do tipo de pergunta.
        if (!alternComImg)
        {
            mensagemTxt.text = "Veja a imagem abaixo";
        }
        else
        {
            mensagemTxt.text = "Veja o nome abaixo";
        }
        //Fim da configuração da mensagem do tipo de pergunta.

        controleBarraTempo();
        // idResponder and qtdRespondida are still 0 here, so the labels read "Pergunta 1 of N" and
        // "Respostas 0".
        progressaoRespostas();
        montarlistaPerguntas();

        // montarlistaPerguntas has reset the bar colour, and tempTime is 0, so this draws a full
        // bar: percTempo = (0 - t) / t * -1 = 1.
        controleBarraTempo();

        btnproximaPergunta.interactable = false;

        // Computed after montarlistaPerguntas so a capped qtdPerguntas is used. For example, 20
        // questions give 0.5 per correct answer.
        valorQuestão = 10f / qtdPerguntas;

        // comando para configurar a tela
        if (paineis[0] != null)
        {
            // Panel 0 is the play panel. Panels 1 to 4 are the result screens opened by
            // calcularNotaFinal at nEstrelas + 1.
            paineis[0].SetActive(true);
        }
        if (paineis[1] != null)
        {
            paineis[1].SetActive(false);
        }
        if (paineis[2] != null)
        {
            paineis[2].SetActive(false);
        }
        if (paineis[3] != null)
        {
            paineis[3].SetActive(false);
        }
        if (paineis[4] != null)
        {
            paineis[4].SetActive(false);
        }

    }

	void Update ()
	{

        //atualizando visualizações dos Boosters
        BoosterTempoTxt.text = qtdboosterTempo.ToString();
        BoosterAlternativaTxt.text = qtdboosterAlternativa.ToString();
        BoosterImgCompletarTxt.text = qtdboosterImgCompletar.ToString();

        // A booster is clickable only with a count above zero, when it has not been used on this
        // question, and before an answer or timeout.
        if (qtdboosterTempo == 0 || btnTempoOn || desligarBtnsBooster)
        {
            btnBoosterTempo.interactable = false;
        }
        else
        {
            btnBoosterTempo.interactable = true;
        }

        if (qtdboosterAlternativa == 0 || btnAlternativaOn || desligarBtnsBooster)
        {
            btnBoosterAlternativa.interactable = false;
        }
        else
        {
            btnBoosterAlternativa.interactable = true;
        }

        if (qtdboosterImgCompletar == 0 || btnImgCompletarOn || desligarBtnsBooster)
        {
            btnBoosterCompletarImg.interactable = false;
        }
        else
        {
            btnBoosterCompletarImg.interactable = true;
        }
        //fim atualizando visualizações dos Boosters

        //controlando progressão das respostas caso tempo esteja habilitado
        if (jogarComTempo && !exibindoCorreta)
        {
            // With the booster factor of 0.15, a tempoResp of 10 seconds lasts about 66.7 real
            // seconds.
            tempTime += Time.deltaTime*boosterTimeFactor;
            controleBarraTempo();
            // chamarProximaPergunta leaves exibindoCorreta false, so this branch runs again on
            // every later frame until proximaPergunta resets tempTime. The repeat only disables
            // the same buttons and enables the same next button.
            if (jogarComTempo && tempTime >= tempoResp && idResponder < qtdPerguntas)
            {
                tempoEsgotadoTxt.text = "<Tempo Esgotado>";
      
                foreach (Button but in botoes)
                {
                    but.image.color = Color.white;
                    but.interactable = false;
                }
                desligarBtnsBooster = true;
                // A timeout scores neither an answer nor a hit; the player still has to press the
                // next button.
                chamarProximaPergunta();
            }
        }

        //comando para buttons dos paineis ficarem clicaveis depois do som apito acabar.
        if(!soundController.AudioFX.isPlaying)
        {
            // The result panels' back buttons stay locked while any AudioFX sound, such as the
            // ending jingle, is playing.
            foreach (Button btnpanels in btnPaineisVoltar)
            {
                btnpanels.interactable = true;
            }
        }
        else
        {
            foreach (Button btnpanels in btnPaineisVoltar)
            {
                btnpanels.interactable = false;
            }
        }
    }

    public void montarlistaPerguntas ()
    {

        // Used only for the first question; proximaPergunta builds every later question itself.
        soundController.AudioFX.PlayOneShot(soundController.somApitoKickOff);
        desligarBtnsBooster = false;

        //contador de partidas realizadas.
        PlayerPrefs.SetInt("qtdPartidas", PlayerPrefs.GetInt("qtdPartidas")+1);

        // Resets booster state for the first question, the same way proximaPergunta does for each
        // later one.
        boosterTimeFactor = 1f;
        barraTempo.GetComponent<Image>().color = corBarra1;
        relogioTempoBooster.SetActive(false);
        CompletouImgBooster.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            AlternImgBooster[i].SetActive(false);
        }
        btnImgCompletarOn = false;
        btnTempoOn = false;
        btnAlternativaOn = false;
        
       

        if (perguntasAleatorias)
        {
            // More questions than clubs could not be asked without repeats, so the round is
            // shortened.
            if (qtdPerguntas > nomesClubes.Length)
            {
                qtdPerguntas = nomesClubes.Length;
            }
            // Rejection sampling: it keeps drawing until every club index appears once, giving a
            // shuffled order of all clubs even though only qtdPerguntas are asked.
            while (listaNomes.Count < nomesClubes.Length)
            {
                int aux = Random.Range(0, nomesClubes.Length);
                if (!listaNomes.Contains(aux))
                {
                    listaNomes.Add(aux);
                }
            }
        }
        else
        {
            // Non-random mode asks clubs in array order.
            for (int i = 0; i < nomesClubes.Length; i++)
            {
                listaNomes.Add(i);
            }
        }

        //atualizando a mensagem de pergunta de acordo com o modo de jogo.
        if (!alternComImg)
        {
            perguntaTxt.text = "Qual é a opção correta?";
        }
        else
        {
            perguntaTxt.text = "Qual é a imagem correta?";
        }
        //Fim da atualizando a mensagem de pergunta.

        //Atualizando a Imagem/Nome da pergunta
        if (!alternComImg)
        {
            // Name mode shows the incomplete logo of the club being asked; image mode shows its
            // name instead.
            perguntaImg.sprite = logosIncompletas[listaNomes[idResponder]];
        }
        else
        {
            nomeClubeTxt.text = nomesClubes[listaNomes[idResponder]];
        }
        //Fim da atualizaçãodo Pergunta de imagem
        
        //atualizando a imagem/nome das alternativas
        while (listaAlternBCD.Count < qtdalternativas - 1)
        {
            // A draw is kept only if it is new and is not the club being asked, so B to D never
            // repeat the correct answer.
            int aux = Random.Range(0, nomesClubes.Length);
            if (!listaAlternBCD.Contains(aux) && aux != listaNomes[idResponder])
            {
                listaAlternBCD.Add(aux);
            }
        }

        if (!alternComImg)
        {
            // Option A always holds the club being asked; the position shuffle below is what moves
            // it around the screen.
            altATxt.text = nomesClubes[listaNomes[idResponder]];
            altBTxt.text = nomesClubes[listaAlternBCD[0]];
            altCTxt.text = nomesClubes[listaAlternBCD[1]];
            altDTxt.text = nomesClubes[listaAlternBCD[2]];
        }
        else
        {
            altAImg.sprite = logosIncompletas[listaNomes[idResponder]];
            altBImg.sprite = logosIncompletas[listaAlternBCD[0]];
            altCImg.sprite = logosIncompletas[listaAlternBCD[1]];
            altDImg.sprite = logosIncompletas[listaAlternBCD[2]];
        }
        //fim da atualização da imagem das alterativas.

        //Configuração dos botoes de posição Y de resposta.
        while (Ypositionsorteado.Count < YpositionBtns.Length)
        {
            // Shuffled slot order, for example [2,0,3,1], which sends button 0 to slot 2 and
            // button 1 to slot 0.
            int aux = Random.Range(0, YpositionBtns.Length);
            if (!Ypositionsorteado.Contains(aux))
            {
                Ypositionsorteado.Add(aux);
            }
        }

        //tocando musica na troca de pergunta, quando for pergunta de alternativa.
        if (!alternComImg)
        {
            // Alternates between two music tracks by the parity of the match counter incremented
            // above.
            if (PlayerPrefs.GetInt("qtdPartidas")%2 == 0)
            {
                soundController.AudioMusic.clip = soundController.musicas[1];
                soundController.AudioMusic.Play();
            }
            else
            {
                soundController.AudioMusic.clip = soundController.musicas[2];
                soundController.AudioMusic.Play();
            }

            for (int i = 0; i < 4; i++)
            {
                // Name mode moves buttons only vertically and keeps each one's own X.
                botoesalternativas[i].gameObject.transform.localPosition = new Vector3(botoesalternativas[i].gameObject.transform.localPosition.x, YpositionBtns[Ypositionsorteado[i]], botoesalternativas[i].gameObject.transform.localPosition.z);
            }
        }
        else
        {
            soundController.AudioMusic.clip = soundController.musicas[3];
            soundController.AudioMusic.Play();
            //colocando as imagens nas alternativas.

            for (int i = 0; i < 4; i++)
            {
                // Image mode uses the same slot index for X and Y, so buttons trade whole
                // positions.
                botoesalternativas[i].gameObject.transform.localPosition = new Vector3(XpositionBtns[Ypositionsorteado[i]], YpositionBtns[Ypositionsorteado[i]], botoesalternativas[i].gameObject.transform.localPosition.z);
            }
        }
    }
    
    public void responder (string alternativa)
    {
        // Set before the exibindoCorreta check, so even an ignored click keeps boosters disabled.
        desligarBtnsBooster = true;
        if (exibindoCorreta)
        {
            return;
        }

        // The button passes its letter; it is matched against the stored letter for the club being
        // asked.
        if (correta[listaNomes[idResponder]] == alternativa)
        {
            print("Acertô miserávi!");
            soundController.playAcerto();
            qtdAcertos++;
        }
        else
        {
            print("Errô Miserávi!");
            soundController.playErro();
        }

        qtdRespondida++;
        // Refreshes the "Respostas" label with the new count.
        progressaoRespostas();

        // A stored letter outside A to D leaves idBtnCorreto at its value from the previous
        // question.
        switch (correta[listaNomes[idResponder]])
        {
            case "A":
                idBtnCorreto = 0;
                break;
            case "B":
                idBtnCorreto = 1;
                break;
            case "C":
                idBtnCorreto = 2;
                break;
            case "D":
                idBtnCorreto = 3;
                break;
        }

        // Stops the countdown in Update and makes further responder calls return early.
        exibindoCorreta = true;
        if (mostrarCorreta == true)
        {

            foreach (Button but in botoes)
            {
                but.interactable = false;
                // Every button turns to the wrong colour first; the correct one is then
                // recoloured, leaving it as the only green button.
                but.image.color = corErro;
            }

            botoes[idBtnCorreto].image.color = corAcerto;
            mensagemTxt.text = "Veja a resposta abaixo";
            
            if (!alternComImg)
            {
                // Reveals the full logo in place of the incomplete one.
                perguntaImg.sprite = logos[listaNomes[idResponder]];
            }
            else
            {
                altAImg.sprite = logos[listaNomes[idResponder]];
                altBImg.sprite = logos[listaAlternBCD[0]];
                altCImg.sprite = logos[listaAlternBCD[1]];
                altDImg.sprite = logos[listaAlternBCD[2]];
            }
            // The coroutine blinks the correct button and then enables the next button.
            StartCoroutine("mostrarAlternativaCorreta");

        }
        else
        {
            // Without the reveal the next button is enabled at once; exibindoCorreta still stays
            // true until proximaPergunta.
            chamarProximaPergunta();
        }
    }

    public void proximaPergunta()
    {
        //som de pressionar btn
        soundController.AudioFX.PlayOneShot(soundController.somBtnGeral);

        // Same per-question booster reset as in montarlistaPerguntas.
        desligarBtnsBooster = false;
        boosterTimeFactor = 1f;
        barraTempo.GetComponent<Image>().color = corBarra1;

        relogioTempoBooster.SetActive(false);
        CompletouImgBooster.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            AlternImgBooster[i].SetActive(false);
        }
        btnImgCompletarOn = false;
        btnTempoOn = false;
        btnAlternativaOn = false;

        // Clears the timeout notice that Update may have written.
        tempoEsgotadoTxt.text = string.Empty;

        if (!alternComImg)
        {
            proximaTxt.text = string.Empty;
        }

        // Clearing this restarts the countdown in Update for the new question.
        exibindoCorreta = false;

        foreach (Button but in botoes)
        {
            but.image.color = Color.white;
            but.interactable = true;
        }

        btnproximaPergunta.interactable = false;
        // Advance first so the checks and labels below refer to the new question.
        idResponder++;
        // Resetting to 0 refills the timer bar on the next frame.
        tempTime = 0;
        progressaoRespostas();
        // Once idResponder reaches qtdPerguntas the else branch ends the round.
        if (idResponder < qtdPerguntas)
        {
            //atuializando mensagem do tipo de pergunta
            if (!alternComImg)
            {
                mensagemTxt.text = "Veja a imagem abaixo";
            }
            else
            {
                mensagemTxt.text = "Veja o nome abaixo";
            }
            //Fim atuializando mensagem do tipo de pergunta

            //atualizando a mensagem de pergunta de acordo com o modo de jogo.
            if (!alternComImg)
            {
                perguntaTxt.text = "Qual é a opção correta?";
            }
            else
            {
                perguntaTxt.text = "Qual é a imagem correta?";
            }
            //Fim da atualizando a mensagem de pergunta.

            //Atualizando a Imagem/Nome da pergunta
            if (!alternComImg)
            {
                perguntaImg.sprite = logosIncompletas[listaNomes[idResponder]];
            }
            else
            {
                nomeClubeTxt.text = nomesClubes[listaNomes[idResponder]];
            }
            //Fim da atualizaçãodo Pergunta de imagem


            //atualizando a imagem/nome das alternativas
            listaAlternBCD.Clear();
            // Distractors here leave out the clubs asked so far, including the current one. Near
            // the end of a round that asks most clubs, the earliest asked ones are let back in, so
            // qtdalternativas - 1 others always remain to draw from.
            while (listaAlternBCD.Count < qtdalternativas - 1)
            {
                alternrepeat = false;
                // For example, with 10 clubs, qtdalternativas 4 and idResponder 8, the scan starts
                // at max(0, 8 + 4 - 10) = 2. It checks listaNomes[2] to [8], leaving
                // listaNomes[0], [1] and [9] as the three possible distractors.
                int aux = Random.Range(0, nomesClubes.Length);
                // The check covers listaNomes up to listaNomes[idResponder], the current answer,
                // starting late enough to leave qtdalternativas - 1 clubs unchecked.
                for (int i = System.Math.Max(0, idResponder + qtdalternativas - nomesClubes.Length); i <= idResponder; i++)
                {
                    // A match only sets the flag; the loop keeps scanning, and the draw is
                    // discarded below.
                    if (aux == listaNomes[i])
                    {
                        alternrepeat = true;
                    } 
                }
                // A candidate must be new to this question and outside the scanned range.
                if (!listaAlternBCD.Contains(aux) && alternrepeat == false)
                {
                    listaAlternBCD.Add(aux);
                }
            }

            if (!alternComImg)
            {
                // The same filling as in montarlistaPerguntas: A gets the correct club, and B to D
                // get the distractors in drawn order.
                altATxt.text = nomesClubes[listaNomes[idResponder]];
                altBTxt.text = nomesClubes[listaAlternBCD[0]];
                altCTxt.text = nomesClubes[listaAlternBCD[1]];
                altDTxt.text = nomesClubes[listaAlternBCD[2]];
            }
            else
            {
                altAImg.sprite = logosIncompletas[listaNomes[idResponder]];
                altBImg.sprite = logosIncompletas[listaAlternBCD[0]];
                altCImg.sprite = logosIncompletas[listaAlternBCD[1]];
                altDImg.sprite = logosIncompletas[listaAlternBCD[2]];
            }
            

            //fim da atualização da imagem das alterativas.

            //Configuração dos botoes de posição Y de resposta.
            Ypositionsorteado.Clear();
            // The list was cleared just above, so a fresh permutation of slots is drawn for each
            // question.
            while (Ypositionsorteado.Count < YpositionBtns.Length)
            {
                int aux = Random.Range(0, YpositionBtns.Length);
                if (!Ypositionsorteado.Contains(aux))
                {
                    Ypositionsorteado.Add(aux);
                }
            }

            if (!alternComImg)
            {
                for (int i = 0; i < 4; i++)
                {
                    botoesalternativas[i].gameObject.transform.localPosition = new Vector3(botoesalternativas[i].gameObject.transform.localPosition.x, YpositionBtns[Ypositionsorteado[i]], botoesalternativas[i].gameObject.transform.localPosition.z);
                }
            }
            else
            {
                //colocando as imagens nas alternativas.
                for (int i = 0; i < 4; i++)
                {
                    botoesalternativas[i].gameObject.transform.localPosition = new Vector3(XpositionBtns[Ypositionsorteado[i]], YpositionBtns[Ypositionsorteado[i]], botoesalternativas[i].gameObject.transform.localPosition.z);
                }
            }

            //Fim da Configuração dos botoes de posição Y de resposta.
        }
        else
        {
            print("Teste Finalizado");
            // Hides the timer before the result panels appear.
            barraTempo.SetActive(false);
            calcularNotaFinal();
            print("Nota Final = " + notaFinal);
        }
    }

    void progressaoRespostas()
    {
        // Past the last question the labels are left at their final values.
        if (idResponder < qtdPerguntas)
        {
            progressoTxt.text = "Pergunta " + (idResponder+1) + " de " + qtdPerguntas;
            progressoTxt2.text = "Respostas " + (qtdRespondida);
        }
    }

    void controleBarraTempo()
    {
        if (jogarComTempo == true)
        {
            barraTempo.SetActive(true);
            relogioTempo.SetActive(true);
        }else
        {
            barraTempo.SetActive(false);
            relogioTempo.SetActive(false);
        }
        
        // This is (tempoResp - tempTime) / tempoResp. For example, tempoResp 10 and tempTime 2.5
        // give 0.75. Overtime would go negative, so it is clamped at 0.
        percTempo = (tempTime - tempoResp) / tempoResp * -1;

        if (percTempo < 0)
        {
            percTempo = 0;
        }

        barraTempo.transform.localScale = new Vector3(percTempo, 1, 1);
        
    }

    /// <summary>
    /// Only enables advancing. The "Próxima" label is used only in name mode.
    /// </summary>
    void chamarProximaPergunta()
    {
        btnproximaPergunta.interactable = true;
        if (!alternComImg)
        {
            proximaTxt.text = "Próxima";
        }
    }

    public void sairJogo()
    {
        SceneManager.LoadScene("titulo");
    }

    /// <summary>
    /// Called once the round is over. It scores the round, stores bests, awards stars or trophies
    /// through somasConquistas, and opens the matching result panel with its sound.
    /// </summary>
    public void calcularNotaFinal()
    {
        // Rounded to one decimal. For example, 7 questions with 5 correct give 10 / 7 * 5 =
        // 7.142857, which becomes 7.1.
        notaFinal = (float)System.Math.Round(valorQuestão * qtdAcertos, 1);
        // Keeps only the best score per theme. GetFloat returns 0 for a theme never played.
        if (notaFinal > PlayerPrefs.GetFloat("notaFinal_"+idTema))
        {
            PlayerPrefs.SetFloat("notaFinal_"+idTema, notaFinal);
        }
        paineis[0].SetActive(false);
        if (!alternComImg)
        {
            // Three stars require an exact 10, that is, every question correct.
            if (notaFinal == 10)
            {
                nEstrelas = 3;
                somasConquistas();
                // Star counts 1 to 3 open panels 2 to 4.
                paineis[nEstrelas + 1].SetActive(true);
                soundController.AudioMusic.Stop();
                soundController.AudioFX.PlayOneShot(soundController.vinhetaEstrelas[nEstrelas]);
                notaFinalTxt[nEstrelas].text = notaFinal.ToString();
                nomeTemaPaineis[nEstrelas].text = nomeTema.text;
                ResumoTxt[nEstrelas].text = "Perguntas: " + qtdPerguntas + ", Respostas: " + qtdRespondida + ", Acertos: " + qtdAcertos;
            }
            else if (notaFinal >= notaMin2Estrelas)
            {
                nEstrelas = 2;
                somasConquistas();
                paineis[nEstrelas + 1].SetActive(true);
                soundController.AudioMusic.Stop();
                soundController.AudioFX.PlayOneShot(soundController.vinhetaEstrelas[nEstrelas]);
                notaFinalTxt[nEstrelas].text = notaFinal.ToString();
                nomeTemaPaineis[nEstrelas].text = nomeTema.text;
                ResumoTxt[nEstrelas].text = "Perguntas: " + qtdPerguntas + ", Respostas: " + qtdRespondida + ", Acertos: " + qtdAcertos;
            }
            else if (notaFinal >= notaMin1Estrela)
            {
                nEstrelas = 1;
                somasConquistas();
                paineis[nEstrelas + 1].SetActive(true);
                soundController.AudioMusic.Stop();
                soundController.AudioFX.PlayOneShot(soundController.vinhetaEstrelas[nEstrelas]);
                notaFinalTxt[nEstrelas].text = notaFinal.ToString();
                nomeTemaPaineis[nEstrelas].text = nomeTema.text;
                ResumoTxt[nEstrelas].text = "Perguntas: " + qtdPerguntas +", Respostas: "+ qtdRespondida + ", Acertos: " + qtdAcertos;
            }
            else if (notaFinal < notaMin1Estrela)
            {
                paineis[nEstrelas + 1].SetActive(true);
                soundController.AudioMusic.Stop();
                soundController.AudioFX.PlayOneShot(soundController.vinhetaEstrelas[nEstrelas]);
                notaFinalTxt[nEstrelas].text = notaFinal.ToString();
                nomeTemaPaineis[nEstrelas].text = nomeTema.text;
                ResumoTxt[nEstrelas].text = "Perguntas: " + qtdPerguntas + ", Respostas: " + qtdRespondida + ", Acertos: " + qtdAcertos;
            }
        }
        else
        {
            // Image mode awards a trophy only above 9. With 10 questions, 9 correct gives exactly
            // 9.0, so all 10 are needed.
            if (notaFinal > 9)
            {
                nTrofeus = 1;
                somasConquistas();
                paineisCup[1].SetActive(true);
                soundController.AudioMusic.Stop();
                soundController.AudioFX.PlayOneShot(soundController.somApitoFinal);
                soundController.AudioFX.PlayOneShot(soundController.vinhetaTrofeus[nTrofeus]);
                notaFinalTxt[5].text = notaFinal.ToString();
                nomeTemaPaineis[5].text = nomeTema.text;
                ResumoTxt[5].text = "Perguntas: " + qtdPerguntas + ", Respostas: " + qtdRespondida + ", Acertos: " + qtdAcertos;
            }
            else
            {
                nTrofeus = 0;
                somasConquistas();
                paineisCup[0].SetActive(true);
                soundController.AudioMusic.Stop();
                soundController.AudioFX.PlayOneShot(soundController.somApitoFinal);
                soundController.AudioFX.PlayOneShot(soundController.vinhetaTrofeus[nTrofeus]);
                notaFinalTxt[4].text = notaFinal.ToString();
                nomeTemaPaineis[4].text = nomeTema.text;
                ResumoTxt[4].text = "Perguntas: " + qtdPerguntas + ", Respostas: " + qtdRespondida + ", Acertos: " + qtdAcertos;

            }
        }

        
    }

    /// <summary>
    /// Each cycle shows green, then white, then green, with 0.2-second pauses, ending green. With
    /// qtdPiscar 3 this takes 1.2 seconds; with 0 it goes straight to enabling the next button.
    /// </summary>
    IEnumerator mostrarAlternativaCorreta()
    {
        
        for (int i = 0; i < qtdPiscar; i++)
        {
            botoes[idBtnCorreto].image.color = corAcerto;
            yield return new WaitForSeconds(0.2f);

            botoes[idBtnCorreto].image.color = Color.white;
            yield return new WaitForSeconds(0.2f);

            botoes[idBtnCorreto].image.color = corAcerto;

        }
        
        chamarProximaPergunta();
    }
    
    /// <summary>
    /// Spends one time booster. The field and the stored count are each decremented by one, the
    /// stored one from its own saved value.
    /// </summary>
    public void boosterTime()
    {
        //som de pressionar btn booster
        soundController.AudioFX.PlayOneShot(soundController.somBtnBoosters);

        //decrementar a quantidade de boosters
        qtdboosterTempo = qtdboosterTempo - 1;
        PlayerPrefs.SetInt("qtdboosterTempo", (PlayerPrefs.GetInt("qtdboosterTempo") - 1));

        relogioTempoBooster.SetActive(true);
        barraTempo.GetComponent<Image>().color = corBarra2;
        // Update multiplies elapsed time by this factor until proximaPergunta or
        // montarlistaPerguntas sets it back to 1.
        boosterTimeFactor = 0.15f;
        btnTempoOn = true;
    }

    /// <summary>
    /// Spends one booster to mark a single answer button as wrong, disabling it and showing its
    /// overlay.
    /// </summary>
    public void boosterAlternativa()
    {

        //som de pressionar btn booster
        soundController.AudioFX.PlayOneShot(soundController.somBtnBoosters);

        //decrementar a quantidade de boosters
        qtdboosterAlternativa = qtdboosterAlternativa - 1;
        PlayerPrefs.SetInt("qtdboosterAlternativa", (PlayerPrefs.GetInt("qtdboosterAlternativa") - 1));


        btnAlternativaOn = true;
        // Integer Random.Range excludes the maximum, so this picks button index 1 or 2.
        int aux = Random.Range(1, 3);
        botoes[aux].image.color = corErro;
        botoes[aux].interactable = false;
        AlternImgBooster[aux].SetActive(true);
        
    }

    /// <summary>
    /// Spends one booster to show the full logos before answering, the same sprites responder
    /// reveals afterwards.
    /// </summary>
    public void boosterCompletarImg()
    {
        //som de pressionar btn booster
        soundController.AudioFX.PlayOneShot(soundController.somBtnBoosters);

        //decrementar a quantidade de boosters
        qtdboosterImgCompletar = qtdboosterImgCompletar - 1;
        PlayerPrefs.SetInt("qtdboosterImgCompletar", (PlayerPrefs.GetInt("qtdboosterImgCompletar") - 1));

        CompletouImgBooster.SetActive(true);
        btnImgCompletarOn = true;

        if (!alternComImg)
        {
            perguntaImg.sprite = logos[listaNomes[idResponder]];
        }
        else
        {
            altAImg.sprite = logos[listaNomes[idResponder]];
            altBImg.sprite = logos[listaAlternBCD[0]];
            altCImg.sprite = logos[listaAlternBCD[1]];
            altDImg.sprite = logos[listaAlternBCD[2]];
        }
    }

    /// <summary>
    /// Stores a star or trophy result for the theme only when it beats the saved one, and adjusts
    /// the running total by the difference.
    /// </summary>
    public void somasConquistas()
    {
        if (!alternComImg)
        {

            print("nEstrelasidtema:" + PlayerPrefs.GetInt("nEstrelas_" + idTema));
            print("SomaEstrelas antes:" + PlayerPrefs.GetInt("somaEstrelas"));
            print("nEstrelas:" + nEstrelas);

            if (nEstrelas > PlayerPrefs.GetInt("nEstrelas_" + idTema))
            {
                print("entrou IF");
                nEstrelasOld = PlayerPrefs.GetInt("nEstrelas_" + idTema);
                PlayerPrefs.SetInt("nEstrelas_" + idTema, nEstrelas);
                print("nestrelasOld" + nEstrelasOld);
                // For example, a stored 1 star, a new 3 stars and a total of 5 give 5 - 1 + 3 = 7.
                somaEstrelas = PlayerPrefs.GetInt("somaEstrelas") - nEstrelasOld + nEstrelas;
                PlayerPrefs.SetInt("somaEstrelas", (somaEstrelas));
            }
            print("SomaEstrelas depois:" + PlayerPrefs.GetInt("somaEstrelas"));

        }
        else
        {
            // Trophies follow the same rule: the theme's count only rises, and somaTrofeus changes
            // by the difference.
            if (nTrofeus > PlayerPrefs.GetInt("nTrofeus_" + idTema))
            {
                nTrofeusOld = PlayerPrefs.GetInt("nTrofeus_" + idTema);
                PlayerPrefs.SetInt("nTrofeus_" + idTema, nTrofeus);
                somaTrofeus = PlayerPrefs.GetInt("somaTrofeus") - nTrofeusOld + nTrofeus;
                PlayerPrefs.SetInt("somaTrofeus", (somaTrofeus));
            }
        }
    }

}
