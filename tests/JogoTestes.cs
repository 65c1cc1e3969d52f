/*
 * Plays the game end to end as a user would, typing button names through Programa.Executar, and
 * checks the objects, the screen text and the stored PlayerPrefs. Motor, PlayerPrefs, Time and
 * Advertisement are static, so the constructor clears them and reloads "pretitulo" before each
 * test, and the assembly attribute turns off parallel runs that would share them. Rodada walks
 * from the title screen into a theme's round, optionally changing the round before its Start, and
 * Responder plays the questions. Every "esperar N" is game time, N / 0.1 frames, so it stops while
 * timeScale is 0.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Programa;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game from "pretitulo" with cleared PlayerPrefs and types as a user does.
public class JogoTestes
{
    /// <summary>
    /// xUnit builds a new instance per test, so this runs first every time. Executar("") runs 2
    /// frames: the first ends by loading "pretitulo" and the second runs its Start.
    /// </summary>
    public JogoTestes()
    {
        Motor.Limpar();
        // Writes an empty PlayerPrefs file, so values from an earlier test or run do not leak in.
        PlayerPrefs.DeleteAll();
        // resultado is static, so a test that sets Skipped or Failed would otherwise change the
        // next one.
        Advertisement.resultado = ShowResult.Finished;
        Cenas.Registrar();
        SceneManager.LoadScene("pretitulo");
        Executar("");
    }

    static T Achar<T>() where T : Object
    {
        // Gives null when nothing matches; in the stub, inactive objects count too.
        return (T)Object.FindObjectOfType(typeof(T));
    }

    static GameObject Obj(string nome)
    {
        // Names repeat, such as Voltar or Fechar. First returns the earliest created and throws
        // when none has the name.
        return Motor.Objetos.First(go => go.name == nome);
    }

    // ajustar sets the round's values as its scene would, after the scene loads and before Start.
    static modoJogo Rodada(string tema, System.Action<modoJogo> ajustar = null)
    {
        Executar("esperar 3");
        Executar("Jogar");
        // tema101 is on the second page.
        if (tema == "tema101") Executar("Seguinte");
        Executar(tema);
        // Clicked directly rather than through Executar, which would run frames and so the round's
        // Start before ajustar. The next frame loads the round's scene and returns before any
        // Start runs; ajustar then changes the new modoJogo, and Executar("") runs its Start.
        Achar<temaScene>().btnJogar.onClick.Invoke();
        Motor.RodarFrame(frame);
        ajustar?.Invoke(Achar<modoJogo>());
        Executar("");
        return Achar<modoJogo>();
    }

    // Answers each question with the given letter, then waits for the result's sounds to end.
    static void Responder(string letras)
    {
        // Each answer waits 1.5 seconds, after which the tests expect Próxima to respond; the
        // final 3 seconds let the result's sounds end.
        foreach (char letra in letras)
        {
            Executar(letra.ToString());
            Executar("esperar 1.5");
            Executar("Próxima");
        }
        Executar("esperar 3");
    }

    [Fact]
    public void Abertura_guarda_o_som_padrao_e_mostra_o_titulo_com_a_musica()
    {
        SoundController som = Achar<SoundController>();
        // The opening writes these defaults into the just-cleared PlayerPrefs.
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("volMusic"));
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("volFX"));
        Assert.Equal(1, PlayerPrefs.GetInt("onOffMusic"));
        Assert.Equal(1, PlayerPrefs.GetInt("onOffFX"));
        Assert.False(som.AudioMusic.mute);
        Assert.True(som.AudioInicial.isPlaying);

        // After the 3-second opening, the title loads with the first music clip.
        Executar("esperar 3");
        Assert.Equal("titulo", Motor.cenaAtual);
        Assert.Same(som.musicas[0], som.AudioMusic.clip);
        Assert.True(som.AudioMusic.isPlaying);
    }

    [Fact]
    public void Menu_abre_e_fecha_opcoes_e_creditos_e_vai_aos_temas()
    {
        Executar("esperar 3");
        Executar("Opções");
        Assert.True(Obj("painelOptions").activeSelf);
        Assert.False(Obj("painelMainMenu").activeSelf);
        // Clicaveis only sees active objects, so "Voltar" hits the open panel's button even though
        // every panel has one.
        Executar("Voltar");
        Assert.False(Obj("painelOptions").activeSelf);
        Executar("Créditos");
        Assert.True(Obj("painelCreditos").activeSelf);
        Assert.False(Obj("painelMainMenu").activeSelf);
        Executar("Voltar");
        Assert.True(Obj("painelMainMenu").activeSelf);

        Executar("Jogar");
        Assert.Equal("temas", Motor.cenaAtual);
    }

    [Fact]
    public void Opcoes_de_som_mudam_a_fonte_e_ficam_guardadas()
    {
        SoundController som = Achar<SoundController>();
        Executar("esperar 3");
        Executar("Opções");
        Executar("onOffMusic");
        Assert.True(som.AudioMusic.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("onOffMusic"));
        Executar("onOffMusic");
        Assert.False(som.AudioMusic.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("onOffMusic"));
        Executar("onOffFX");
        Assert.True(som.AudioFX.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("onOffFX"));
        Executar("volumeMusic 0.3");
        Executar("volumeFX 0.5");
        Assert.Equal(0.3f, som.AudioMusic.volume);
        Assert.Equal(0.5f, som.AudioFX.volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("volMusic"));

        // Going to "temas" and back rebuilds "titulo" with a new btnComandos, whose controls must
        // show the stored values.
        Executar("Voltar");
        Executar("Jogar");
        Executar("Voltar");
        btnComandos cmd = Achar<btnComandos>();
        Assert.True(cmd.onOffMusic.isOn);
        Assert.False(cmd.onOffFX.isOn);
        Assert.Equal(0.3f, cmd.volumeMusic.value);
        Assert.Equal(0.5f, cmd.volumeFX.value);
    }

    [Fact]
    public void Resetar_pergunta_para_o_tempo_e_apaga_o_progresso_mas_nao_o_som()
    {
        Executar("esperar 3");
        Executar("Opções");
        Executar("volumeMusic 0.3");
        Executar("onOffFX");
        string[] progresso = { "somaEstrelas", "somaTrofeus", "nEstrelas_1", "qtdboosterTempo", "jogandoPrimeiraVez" };
        // Progress keys are written directly; the reset must zero them while the sound keys stay.
        foreach (string chave in progresso) PlayerPrefs.SetInt(chave, 2);
        PlayerPrefs.SetFloat("notaFinal_1", 7.5f);

        Assert.Contains("painelTemCtzTxt: Tem certeza que você quer resetar o jogo?", Executar("Resetar"));
        // The confirmation stops game time; Não must restore it and change nothing.
        Assert.Equal(0, Time.timeScale);
        Executar("Não");
        Assert.False(Obj("painelTemCtz").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("somaEstrelas"));

        Executar("Resetar");
        Executar("Sim");
        Assert.True(Obj("painelConcluiuReset").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.All(progresso, chave => Assert.Equal(0, PlayerPrefs.GetInt(chave)));
        Assert.Equal(0f, PlayerPrefs.GetFloat("notaFinal_1"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("volMusic"));
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("volFX"));
        Assert.Equal(1, PlayerPrefs.GetInt("onOffMusic"));
        Assert.Equal(0, PlayerPrefs.GetInt("onOffFX"));
    }

    [Fact]
    public void Sair_encerra_o_jogo()
    {
        Executar("esperar 3");
        Executar("Sair");
        Assert.True(Motor.encerrado);
    }

    [Fact]
    public void Temas_dao_boosters_uma_vez_mostram_os_totais_e_promovem_a_categoria()
    {
        Executar("esperar 3");
        Executar("Jogar");
        // The first visit to "temas" gives 3, 2 and 1 boosters; the second visit leaves
        // qtdboosterTempo at the 0 set below.
        Assert.Equal(3, PlayerPrefs.GetInt("qtdboosterTempo"));
        Assert.Equal(2, PlayerPrefs.GetInt("qtdboosterAlternativa"));
        Assert.Equal(1, PlayerPrefs.GetInt("qtdboosterImgCompletar"));
        Assert.False(Obj("painelCategorias").activeSelf);

        // Rank 3 needs 35 stars and 3 trophies; rank 4 would need 4 trophies.
        PlayerPrefs.SetInt("qtdboosterTempo", 0);
        PlayerPrefs.SetInt("somaEstrelas", 55);
        PlayerPrefs.SetInt("somaTrofeus", 3);
        PlayerPrefs.SetInt("numCategoria", 2);
        Executar("Voltar");
        string tela = Executar("Jogar");
        Assert.Equal(0, PlayerPrefs.GetInt("qtdboosterTempo"));
        Assert.Contains("somaEstrelasTxt: 55", tela);
        Assert.Contains("somaTrofeusTxt: 3", tela);
        // categorias[3] is "Série B", the rank just reached.
        Assert.Contains("categoriaTxt: Série B", tela);
        Assert.True(Obj("painelCategorias").activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("numCategoria"));

        Executar("Fechar");
        Executar("Voltar");
        Executar("Jogar");
        // The notice shows once per promotion.
        Assert.False(Obj("painelCategorias").activeSelf);

        // Two ranks below: no promotion.
        PlayerPrefs.SetInt("numCategoria", 1);
        Executar("Voltar");
        Executar("Jogar");
        Assert.False(Obj("painelCategorias").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("numCategoria"));
    }

    [Fact]
    public void Paginas_avancam_voltam_ao_inicio_e_limpam_o_tema_escolhido()
    {
        Executar("esperar 3");
        Executar("Jogar");
        temaScene tela = Achar<temaScene>();
        Assert.False(Obj("Anterior").activeSelf);
        // tema1 is chosen first so the page change has a choice to clear.
        Executar("tema1");

        string texto = Executar("Seguinte");
        Assert.True(Obj("pagina1").activeSelf);
        Assert.False(Obj("pagina0").activeSelf);
        Assert.True(Obj("Anterior").activeSelf);
        Assert.False(tela.btnJogar.interactable);
        Assert.Contains("nomeTemaTxt: Nome do Tema", texto);
        Assert.Contains("tituloDaPagina: Título", texto);
        Assert.Null(tela.imgTema.sprite);
        Assert.Equal(Color.clear, tela.imgTema.color);

        Executar("Anterior");
        Assert.True(Obj("pagina0").activeSelf);
        Executar("Seguinte");
        Executar("Seguinte");
        Assert.True(Obj("pagina0").activeSelf);
        Assert.False(Obj("Anterior").activeSelf);
    }

    [Fact]
    public void Escolher_um_tema_libera_Jogar_que_abre_a_rodada_do_tema()
    {
        Executar("esperar 3");
        Executar("Jogar");
        temaScene tela = Achar<temaScene>();
        Assert.False(tela.btnJogar.interactable);
        // Called directly because Executar only clicks interactable buttons; this checks that
        // jogar itself does nothing without a theme.
        tela.jogar();
        Executar("");
        Assert.Equal("temas", Motor.cenaAtual);

        string texto = Executar("tema1");
        Assert.Contains("nomeTemaTxt: Escudos pela metade", texto);
        Assert.Contains("tituloDaPagina: Brasileirão", texto);
        Assert.Contains("imgTema: [tema1]", texto);
        Assert.Equal(Color.white, tela.imgTema.color);
        Assert.True(tela.btnJogar.interactable);

        Executar("Jogar");
        Assert.Equal("1", Motor.cenaAtual);
        Assert.Equal("Escudos pela metade", Achar<modoJogo>().nomeTema.text);
    }

    [Fact]
    public void Ajuda_mostra_a_do_tema_ou_a_final_e_fecha()
    {
        Executar("esperar 3");
        Executar("Jogar");
        Executar("tema1");
        Executar("ComoJogar");
        Assert.True(Obj("painelComoJogarTema").activeSelf);
        Assert.False(Obj("pagina0").activeSelf);
        Assert.False(Obj("painelConquistas").activeSelf);
        Executar("Fechar");
        Assert.False(Obj("painelComoJogarTema").activeSelf);
        Assert.True(Obj("pagina0").activeSelf);

        Executar("Seguinte");
        Executar("tema101");
        Executar("ComoJogar");
        Assert.True(Obj("painelComoJogarFinal").activeSelf);
        Assert.False(Obj("painelComoJogarTema").activeSelf);
    }

    [Fact]
    public void Rodada_com_todos_os_acertos_da_tres_estrelas()
    {
        // Starts from 4 stars, so the sum after three more stars is 7.
        PlayerPrefs.SetInt("somaEstrelas", 4);
        modoJogo jogo = Rodada("tema1");
        Executar("A");
        // Answering disables Próxima until the feedback ends 1.5 seconds later, with the right
        // slot green and the wrong ones red.
        Assert.False(jogo.btnproximaPergunta.interactable);
        Executar("esperar 1.5");
        Assert.Equal(jogo.corAcerto, jogo.botoes[0].image.color);
        Assert.Equal(jogo.corErro, jogo.botoes[1].image.color);
        Assert.True(jogo.btnproximaPergunta.interactable);
        Executar("Próxima");
        Responder("AAA");

        Assert.True(jogo.paineis[4].activeSelf);
        Assert.False(jogo.paineis[0].activeSelf);
        // Four right of four gives 10 and three stars: paineis[4], while the texts use index 3 of
        // the six panels.
        Assert.Equal("10", jogo.notaFinalTxt[3].text);
        Assert.Equal("Perguntas: 4, Respostas: 4, Acertos: 4", jogo.ResumoTxt[3].text);
        Assert.Equal(10f, PlayerPrefs.GetFloat("notaFinal_1"));
        Assert.Equal(3, PlayerPrefs.GetInt("nEstrelas_1"));
        Assert.Equal(7, PlayerPrefs.GetInt("somaEstrelas"));
    }

    [Fact]
    public void Rodada_que_pergunta_todos_os_clubes_chega_ao_fim()
    {
        // The count is capped at the 8 clubs; the last questions still find three other clubs.
        // The answers run on a task with a time limit, so a hang fails the test.
        modoJogo jogo = Rodada("tema1", j => j.qtdPerguntas = 99);
        Assert.True(Task.Run(() => Responder("AAAAAAAA")).Wait(10000));
        Assert.Equal("Perguntas: 8, Respostas: 8, Acertos: 8", jogo.ResumoTxt[3].text);
        // The last question's club is not among the wrong answers.
        Assert.DoesNotContain(jogo.listaNomes[7], jogo.listaAlternBCD);
    }

    [Fact]
    public void Sem_mostrar_a_correta_a_pergunta_respondida_para_o_tempo_e_os_cliques()
    {
        modoJogo jogo = Rodada("tema1", j => j.mostrarCorreta = false);
        Executar("A");
        // Without showing the right answer, Próxima works at once; further clicks on the same
        // question do not count, so Respostas stays 1.
        Assert.True(jogo.btnproximaPergunta.interactable);
        Executar("A");
        Executar("B");
        Assert.Equal("Respostas 1", jogo.progressoTxt2.text);
        Executar("esperar 10");
        Assert.Equal("", jogo.tempoEsgotadoTxt.text);
    }

    [Fact]
    public void Estrelas_seguem_as_notas_minimas_e_so_sobem()
    {
        modoJogo jogo = Rodada("tema1");
        // 3 of 4 right is 7.5: two stars, paineis[3].
        Responder("AAAB");
        Assert.True(jogo.paineis[3].activeSelf);
        Assert.Equal(7.5f, PlayerPrefs.GetFloat("notaFinal_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("somaEstrelas"));

        Executar("JogarDeNovo");
        jogo = Achar<modoJogo>();
        // 2 of 4 is 5, one star; the stored score stays 7.5, the stars stay 2 and the sum does not
        // change.
        Responder("AABB");
        Assert.True(jogo.paineis[2].activeSelf);
        Assert.Equal(7.5f, PlayerPrefs.GetFloat("notaFinal_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("nEstrelas_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("somaEstrelas"));

        Executar("JogarDeNovo");
        jogo = Achar<modoJogo>();
        // 1 of 4 is 2.5, no stars.
        Responder("ABBB");
        Assert.True(jogo.paineis[1].activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("somaEstrelas"));
    }

    [Fact]
    public void Tempo_esgotado_trava_a_pergunta_e_para_enquanto_pergunta_se_sai()
    {
        modoJogo jogo = Rodada("tema1");
        Executar("esperar 10");
        Assert.Equal("<Tempo Esgotado>", jogo.tempoEsgotadoTxt.text);
        // A timed-out question locks the answers and the time booster and leaves only Próxima,
        // which counts no answer.
        Assert.All(jogo.botoes, b => Assert.False(b.interactable));
        Assert.False(jogo.btnBoosterTempo.interactable);
        Assert.True(jogo.btnproximaPergunta.interactable);
        Executar("Próxima");
        Assert.Equal("Pergunta 2 de 4", jogo.progressoTxt.text);
        Assert.Equal("Respostas 0", jogo.progressoTxt2.text);

        Executar("Sair");
        Assert.Equal(0, Time.timeScale);
        // 150 frames at timeScale 0 add no game time, so the question does not time out.
        Executar("esperar 15");
        Assert.Equal("", jogo.tempoEsgotadoTxt.text);
        Executar("Sim");
        Assert.Equal("titulo", Motor.cenaAtual);
    }

    [Fact]
    public void Boosters_servem_uma_vez_por_pergunta_e_descontam()
    {
        modoJogo jogo = Rodada("tema1");
        // Each use takes one from the booster's count, shown on the button and in PlayerPrefs: 3 −
        // 1 = 2 here.
        Executar("boosterTime");
        Assert.Equal(jogo.corBarra2, jogo.barraTempo.GetComponent<Image>().color);
        Assert.Equal("2", jogo.BoosterTempoTxt.text);
        Assert.Equal(2, PlayerPrefs.GetInt("qtdboosterTempo"));
        Assert.False(jogo.btnBoosterTempo.interactable);
        // 12 seconds pass without a time-out once the time booster is used.
        Executar("esperar 12");
        Assert.Equal("", jogo.tempoEsgotadoTxt.text);

        Executar("boosterAlternativa");
        // Exactly one of the wrong answers B and C is disabled; A, the right one, and D stay
        // enabled.
        Assert.Single(new[] { jogo.botoes[1], jogo.botoes[2] }, b => !b.interactable);
        Assert.True(jogo.botoes[0].interactable && jogo.botoes[3].interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("qtdboosterAlternativa"));

        Executar("boosterCompletarImg");
        // listaNomes holds club indices, so this is the full shield of the first question's club.
        Assert.Same(jogo.logos[jogo.listaNomes[0]], jogo.perguntaImg.sprite);
        Assert.Equal("0", jogo.BoosterImgCompletarTxt.text);
        Assert.Equal(0, PlayerPrefs.GetInt("qtdboosterImgCompletar"));

        Executar("A");
        Executar("esperar 1.5");
        Executar("Próxima");
        // The next question enables the time booster again, but the image booster, now at 0, stays
        // disabled.
        Assert.True(jogo.btnBoosterTempo.interactable);
        Assert.False(jogo.btnBoosterCompletarImg.interactable);
    }

    [Fact]
    public void Rodada_final_da_trofeu_so_com_todos_os_acertos()
    {
        modoJogo jogo = Rodada("tema101");
        // In the final, the club's name is asked and the right club's half shield is in slot A.
        Assert.Equal(jogo.nomesClubes[jogo.listaNomes[0]], jogo.nomeClubeTxt.text);
        Assert.Same(jogo.logosIncompletas[jogo.listaNomes[0]], jogo.altAImg.sprite);
        // 3 of 4 gives no trophy; only 4 of 4 does.
        Responder("BAAA");
        Assert.True(jogo.paineisCup[0].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("somaTrofeus"));

        Executar("JogarDeNovo");
        Assert.Equal("101", Motor.cenaAtual);
        jogo = Achar<modoJogo>();
        Responder("AAAA");
        Assert.True(jogo.paineisCup[1].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("somaTrofeus"));
    }

    [Fact]
    public void Botoes_do_resultado_esperam_os_sons_e_Temas_volta_a_musica()
    {
        modoJogo jogo = Rodada("tema1");
        SoundController som = Achar<SoundController>();
        Responder("AAA");
        Executar("A");
        Executar("esperar 1.5");
        Executar("Próxima");
        // Right after the last Próxima, the result buttons wait for the 2-second clips.
        Assert.All(jogo.btnPaineisVoltar, b => Assert.False(b.interactable));
        Executar("esperar 2");
        Assert.All(jogo.btnPaineisVoltar, b => Assert.True(b.interactable));

        Executar("Temas");
        Assert.Equal("temas", Motor.cenaAtual);
        // Leaving for "temas" restarts the first music clip.
        Assert.Same(som.musicas[0], som.AudioMusic.clip);
        Assert.True(som.AudioMusic.isPlaying);
    }

    [Fact]
    public void Video_premiado_da_boosters_ate_99_so_quando_termina()
    {
        modoJogo jogo = Rodada("tema1");
        AdsController ads = Achar<AdsController>();
        Responder("BBBB");
        // Near the cap of 99: the reward adds 3, 2 and 1, so 98 + 3 and 99 + 2 both give 99, and
        // the image booster goes from the 1 given by "temas" to 2.
        PlayerPrefs.SetInt("qtdboosterTempo", 98);
        PlayerPrefs.SetInt("qtdboosterAlternativa", 99);
        // The video button stays disabled until a Boosters click.
        Assert.False(ads.playVideo.interactable);

        Executar("Boosters");
        Assert.True(Obj("painelVideo").activeSelf);
        Assert.False(jogo.paineis[1].activeSelf);
        Assert.True(ads.playVideo.interactable);
        Executar("Video");
        Assert.True(Obj("painelRecompensa").activeSelf);
        Assert.Equal(99, PlayerPrefs.GetInt("qtdboosterTempo"));
        Assert.Equal(99, PlayerPrefs.GetInt("qtdboosterAlternativa"));
        Assert.Equal(2, PlayerPrefs.GetInt("qtdboosterImgCompletar"));
        Executar("Voltar");
        // Voltar shows again the result panel the Boosters click came from, 0 stars being
        // paineis[1].
        Assert.True(jogo.paineis[1].activeSelf);
        Executar("esperar 2");

        // A skipped or failed video shows the notice and gives nothing.
        foreach (ShowResult resultado in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.resultado = resultado;
            Executar("Boosters");
            Executar("Video");
            Assert.True(Obj("painelAviso").activeSelf);
            Assert.False(Obj("painelRecompensa").activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("qtdboosterImgCompletar"));
            Executar("Voltar");
            Executar("esperar 2");
        }
    }
}
