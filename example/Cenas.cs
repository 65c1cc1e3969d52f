// The game's scenes, built as the engine would load them: each scene's objects with the values
// set on them, and the handlers each button lists. Sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every builder runs inside Motor.RodarFrame after the previous scene's objects that do not
/// persist are removed, so each one makes its own btnComandos and panels. Only Pretitulo makes a
/// SoundController, which btnTema and the tests later look up by type.
/// </summary>
public static class Cenas
{
    /// <summary>
    /// Rodada builds logos and logosIncompletas from these names by index, so a club's name and
    /// both of its shields share one index. Rodada's counts of 8 must match this length, since a
    /// shorter array would throw in clubes[i].
    /// </summary>
    static readonly string[] clubes = { "Atlético Serrano", "Ribeirão FC", "Estrela do Norte", "União Praiana", "Real Cerrado", "Grêmio Litoral", "Vila Nova do Sul", "Sport Planalto" };
    /// <summary>
    /// Six ranks, matching the six category sprites made in Temas. The tests read index 3 as "Série
    /// B" after a promotion to numCategoria 3.
    /// </summary>
    static readonly string[] categorias = { "Várzea", "Amador", "Estadual", "Série B", "Série A", "Seleção" };
    /// <summary>
    /// Names of the four answer buttons and the letter each one sends to jogo.responder; typing "A"
    /// clicks the first.
    /// </summary>
    static readonly string[] letras = { "A", "B", "C", "D" };

    /// <summary>
    /// Must run before SceneManager.LoadScene, which throws for a name not registered here.
    /// Registering again, as each test does, just replaces the builder. The round names "1" and
    /// "101" are the idTema values set in Temas, and the two rounds differ only in alternComImg.
    /// </summary>
    public static void Registrar()
    {
        Motor.RegistrarCena("pretitulo", Pretitulo);
        Motor.RegistrarCena("titulo", Titulo);
        Motor.RegistrarCena("temas", Temas);
        Motor.RegistrarCena("1", () => Rodada(false));
        Motor.RegistrarCena("101", () => Rodada(true));
    }

    static void Pretitulo()
    {
        // The clip arrays are set before Preencher because it handles only single AudioClip
        // fields, not arrays, and it leaves any field that is already set.
        SoundController som = new GameObject("SoundController").AddComponent<SoundController>();
        som.musicas = Varios(4, i => Som("musica" + i));
        som.somAcontecimentos = Varios(5, i => Som("somAcontecimento" + i));
        som.vinhetaEstrelas = Varios(4, i => Som("vinhetaEstrelas" + i));
        som.vinhetaTrofeus = Varios(2, i => Som("vinhetaTrofeus" + i));
        // Fills the remaining null fields, such as the audio sources and single clips, with
        // objects under the controller's own GameObject.
        Preencher(som, som.gameObject);
        // The tests wait 3 seconds on this scene before expecting "titulo".
        new GameObject("pretitulo").AddComponent<pretitulo>().tempoEspera = 3;
    }

    static void Titulo()
    {
        btnComandos cmd = new GameObject("btnComandos").AddComponent<btnComandos>();
        // Only the main menu starts active. Programa's Clicaveis skips objects not active in the
        // hierarchy, so buttons in the hidden panels cannot be typed until their panel is shown.
        GameObject menu = cmd.painelMainMenu = Obj("painelMainMenu", null, true);
        GameObject opcoes = cmd.painelOptions = Obj("painelOptions", null, false);
        GameObject creditos = cmd.painelCreditos = Obj("painelCreditos", null, false);
        GameObject concluiu = cmd.painelConcluiuReset = Obj("painelConcluiuReset", null, false);
        // Sim resets the game first and only then opens the panel that reports the reset.
        GameObject temCtz = PainelTemCtz(cmd, () => { cmd.zerarJogo(); cmd.concluiuReset(true); });

        Texto("tituloTxt", menu, "Quiz dos Clubes");
        Botao("Jogar", menu, () => cmd.irParaCena("temas"));
        Botao("Opções", menu, () => cmd.configuracoes(true));
        Botao("Créditos", menu, () => cmd.creditos(true));
        Botao("Sair", menu, cmd.sair);

        // Each handler is added as a no-argument listener, so the new state is on the control and
        // not in the event: Programa flips isOn or sets value first, then invokes onValueChanged.
        cmd.onOffMusic = Comp<Toggle>("onOffMusic", opcoes);
        cmd.onOffMusic.onValueChanged.AddListener(cmd.mutarMusica);
        cmd.onOffFX = Comp<Toggle>("onOffFX", opcoes);
        cmd.onOffFX.onValueChanged.AddListener(cmd.mutarFXs);
        cmd.volumeMusic = Comp<Slider>("volumeMusic", opcoes);
        cmd.volumeMusic.onValueChanged.AddListener(cmd.volMusic);
        cmd.volumeFX = Comp<Slider>("volumeFX", opcoes);
        cmd.volumeFX.onValueChanged.AddListener(cmd.volFX);
        Botao("Resetar", opcoes, () => Confirmar(cmd, "resetar o jogo"));
        Botao("Voltar", opcoes, () => cmd.configuracoes(false));

        Texto("creditosTxt", creditos, "Feito com carinho por torcedores");
        Botao("Voltar", creditos, () => cmd.creditos(false));

        Texto("concluiuResetTxt", concluiu, "O jogo foi resetado");
        // OK closes the report and returns to the options panel, the one Resetar was pressed from.
        Botao("OK", concluiu, () => { cmd.concluiuReset(false); cmd.configuracoes(true); });
    }

    static void Temas()
    {
        btnComandos cmd = new GameObject("btnComandos").AddComponent<btnComandos>();
        temaScene tela = new GameObject("temaScene").AddComponent<temaScene>();
        GameObject misc = tela.painelBtnsTxtsMisc = Obj("painelBtnsTxtsMisc", null, true);
        tela.painelConquistas = Obj("painelConquistas", null, true);

        tela.tituloDaPagina = Texto("tituloDaPagina", misc, "Título");
        tela.nomeTemaTxt = Texto("nomeTemaTxt", misc, "Nome do Tema");
        tela.imgTema = Comp<Image>("imgTema", misc);
        // Clear until a theme is chosen: btnTema.escolherTema sets the sprite and turns the color
        // white, and the tests expect a page change to make it clear again.
        tela.imgTema.color = Color.clear;
        tela.btnJogar = Botao("Jogar", misc, tela.jogar);
        // Index 0 is Anterior and 1 is Seguinte, stepping the page by -1 and +1. The tests expect
        // Anterior hidden on the first page and Seguinte on the last page to wrap to page 0.
        tela.btnPaginacao = new[] { Botao("Anterior", misc, () => tela.btnPagina(-1)).gameObject, Botao("Seguinte", misc, () => tela.btnPagina(1)).gameObject };
        Botao("ComoJogar", misc, () => tela.painelComoJogar(true));
        Botao("Voltar", misc, () => cmd.irParaCena("titulo"));

        // One page per theme button; tema101 is on page 1, which is why the tests press Seguinte
        // before choosing it.
        tela.painelTemas = new[] { Obj("pagina0", null, true), Obj("pagina1", null, true) };
        Tema(tela.painelTemas[0], 1, "Escudos pela metade", "Brasileirão");
        Tema(tela.painelTemas[1], 101, "Grande final", "Copa dos Campeões");

        // The chained assignment gives categoria and categoriaPainel the same array instance, so a
        // change to an element through one is seen through the other. The sprite arrays are shared
        // the same way.
        tela.categoria = tela.categoriaPainel = categorias;
        // Shifts the names one place so index i holds the rank after categorias[i]: index 0,
        // Várzea, gives "Próxima: Amador", and index 5, Seleção, gives "Próxima: Lenda".
        tela.proximaCategoria = categorias.Skip(1).Append("Lenda").Select(c => "Próxima: " + c).ToArray();
        tela.categoriaSprites = tela.categoriaSpritePainel = Varios(6, i => Img("categoria" + i));
        // The promotion notice starts hidden. The tests expect it when numCategoria rises by one
        // rank on entering this scene, and not again once the new rank is stored.
        GameObject promocao = tela.painelCategorias = Obj("painelCategorias", null, false);
        tela.categoriaImgPainel = Comp<Image>("categoriaImgPainel", promocao);
        tela.categoriaTxtPainel = Texto("categoriaTxtPainel", promocao, "");
        tela.proximaCategoriaTxt = Texto("proximaCategoriaTxt", promocao, "");
        Botao("Fechar", promocao, tela.PainelCategOff);

        tela.painelComoJogarTema = Obj("painelComoJogarTema", null, false);
        Texto("comoJogarTemaTxt", tela.painelComoJogarTema, "Diga de que clube é o escudo pela metade");
        Botao("Fechar", tela.painelComoJogarTema, () => tela.painelComoJogar(false));
        tela.painelComoJogarFinal = Obj("painelComoJogarFinal", null, false);
        Texto("comoJogarFinalTxt", tela.painelComoJogarFinal, "Escolha o escudo do clube de nome dado");
        Botao("Fechar", tela.painelComoJogarFinal, () => tela.painelComoJogar(false));
        // The totals and the rank.
        Preencher(tela, tela.painelConquistas);
    }

    static void Tema(GameObject pagina, int id, string nome, string titulo)
    {
        // The button's GameObject is named "tema" plus the id, e.g. "tema1", which is what a user
        // types. btnTema goes on the same GameObject, and its escolherTema is the click's only
        // listener.
        Button botao = Comp<Button>("tema" + id, pagina);
        btnTema tema = botao.gameObject.AddComponent<btnTema>();
        tema.idTema = id;
        tema.nomeTema = nome;
        tema.tituloTema = titulo;
        tema.imgTema = Img("tema" + id);
        // Thresholds on the 0 to 10 score. With 4 questions each right answer is worth 2.5: 3
        // right gives 7.5, at least 7, two stars; 2 right gives 5, one star; 1 right gives 2.5,
        // none, as the tests check.
        tema.notaMinima1Estrela = 5;
        tema.notaMinima2Estrelas = 7;
        botao.onClick.AddListener(tema.escolherTema);
    }

    static void Rodada(bool alternComImg)
    {
        btnComandos cmd = new GameObject("btnComandos").AddComponent<btnComandos>();
        AdsController ads = new GameObject("AdsController").AddComponent<AdsController>();
        modoJogo jogo = new GameObject("modoJogo").AddComponent<modoJogo>();
        // True only for scene "101". The tests show that round putting the club's name in
        // nomeClubeTxt and half shields on the answer images.
        jogo.alternComImg = alternComImg;
        jogo.perguntasAleatorias = jogo.jogarComTempo = jogo.mostrarCorreta = true;
        // The tests raise qtdPerguntas to 99 and still see only 8 questions, one per club.
        jogo.qtdPerguntas = 4;
        jogo.qtdalternativas = 4;
        // In game seconds: the tests see the time run out after waiting 10, and not while
        // timeScale is 0.
        jogo.tempoResp = 10;
        jogo.qtdPiscar = 3;
        jogo.corBarra1 = new Color(0, 0.6f, 1, 1);
        jogo.corBarra2 = new Color(1, 0.6f, 0, 1);
        jogo.corAcerto = new Color(0, 1, 0, 1);
        jogo.corErro = new Color(1, 0, 0, 1);
        jogo.nomesClubes = clubes;
        jogo.logos = Varios(8, i => Img("escudo " + clubes[i]));
        jogo.logosIncompletas = Varios(8, i => Img("metade do escudo " + clubes[i]));
        // Every question's right answer is in slot A, which is why answering "A" scores each
        // question in the tests.
        jogo.correta = Varios(8, i => "A");

        GameObject painel = Obj("painelJogo", null, true);
        jogo.barraTempo = Comp<Image>("barraTempo", painel).gameObject;
        // Answer buttons on a 2 by 2 grid, each with its text and image.
        jogo.botoes = Varios(4, i => Botao(letras[i], painel, () => jogo.responder(letras[i])));
        jogo.botoesalternativas = jogo.botoes.Select(b => b.gameObject).ToArray();
        for (int i = 0; i < 4; i++)
        {
            // Two per row, 300 apart across and 120 down: i = 3 gives (3 % 2 * 300, 3 / 2 * -120)
            // = (300, -120), the lower right.
            jogo.botoesalternativas[i].transform.localPosition = new Vector3(i % 2 * 300, i / 2 * -120, 0);
        }
        // The texts and images are children of their buttons, so hiding a button's GameObject
        // hides them too.
        jogo.altATxt = Texto("altATxt", jogo.botoesalternativas[0], "");
        jogo.altBTxt = Texto("altBTxt", jogo.botoesalternativas[1], "");
        jogo.altCTxt = Texto("altCTxt", jogo.botoesalternativas[2], "");
        jogo.altDTxt = Texto("altDTxt", jogo.botoesalternativas[3], "");
        jogo.altAImg = Comp<Image>("altAImg", jogo.botoesalternativas[0]);
        jogo.altBImg = Comp<Image>("altBImg", jogo.botoesalternativas[1]);
        jogo.altCImg = Comp<Image>("altCImg", jogo.botoesalternativas[2]);
        jogo.altDImg = Comp<Image>("altDImg", jogo.botoesalternativas[3]);
        jogo.AlternImgBooster = Varios(4, i => Obj("AlternImgBooster" + letras[i], jogo.botoesalternativas[i], true));
        jogo.YpositionBtns = new float[4];
        jogo.XpositionBtns = new float[4];
        jogo.btnproximaPergunta = Botao("Próxima", painel, jogo.proximaPergunta);
        jogo.btnBoosterTempo = Botao("boosterTime", painel, jogo.boosterTime);
        jogo.btnBoosterAlternativa = Botao("boosterAlternativa", painel, jogo.boosterAlternativa);
        jogo.btnBoosterCompletarImg = Botao("boosterCompletarImg", painel, jogo.boosterCompletarImg);
        Botao("Sair", painel, () => Confirmar(cmd, "sair do jogo"));
        // This call replaces cmd.painelTemCtz, so this is the panel Confirmar opens for Sair. Its
        // Sim closes the panel before jogo.sairJogo.
        PainelTemCtz(cmd, () => { cmd.PainelTemCtzOn(false); jogo.sairJogo(); });

        // Result panels: paineis[1..4] for 0 to 3 stars, paineisCup[0..1] without and with the
        // trophy; the result texts share their indices.
        string[] resultados = { "painel0Estrelas", "painel1Estrela", "painel2Estrelas", "painel3Estrelas", "painelSemTrofeu", "painelTrofeu" };
        // The same six panels are also stored in cmd.paineisNotas.
        GameObject[] notas = cmd.paineisNotas = Varios(6, i => Obj(resultados[i], null, false));
        // paineis[0] is the round's own panel, followed by the four star panels, so a result of s
        // stars is paineis[s + 1]: two stars is paineis[3].
        jogo.paineis = notas.Take(4).Prepend(painel).ToArray();
        jogo.paineisCup = notas.Skip(4).ToArray();
        string[] titulos = { "Nenhuma estrela", "Uma estrela", "Duas estrelas", "Três estrelas", "Sem troféu", "Troféu conquistado" };
        Varios(6, i => Texto("resultadoTxt", notas[i], titulos[i]));
        // These texts follow the indices of notas, not of paineis: notaFinalTxt[3] sits in
        // painel3Estrelas, which is paineis[4].
        jogo.nomeTemaPaineis = Varios(6, i => Texto("nomeTema", notas[i], ""));
        jogo.notaFinalTxt = Varios(6, i => Texto("notaFinal", notas[i], ""));
        jogo.ResumoTxt = Varios(6, i => Texto("resumo", notas[i], ""));
        // One variable shared by every Boosters button and every Voltar of the booster panels. A
        // Boosters click stores its result panel so that Voltar can show it again.
        GameObject anterior = null;
        // Three buttons per result panel, 18 in all, in the order of notas. The tests expect them
        // all disabled until the result's sounds end.
        jogo.btnPaineisVoltar = notas.SelectMany(p => new[]
        {
            Botao("JogarDeNovo", p, cmd.jogarNovamente),
            Botao("Temas", p, () => cmd.irParaCena("temas")),
            Botao("Boosters", p, () => { anterior = p; cmd.chamaPainelBoosters(); ads.esperaCarregarAdv(); }),
        }).ToArray();

        // The advert's offer, its reward and the notice of a failed one.
        cmd.paineisBoosters = new[] { Obj("painelVideo", null, false), Obj("painelRecompensa", null, false), Obj("painelAviso", null, false) };
        Texto("videoTxt", cmd.paineisBoosters[0], "Assista a um vídeo e ganhe boosters");
        Texto("recompensaTxt", cmd.paineisBoosters[1], "Você ganhou 3, 2 e 1 boosters");
        Texto("avisoTxt", cmd.paineisBoosters[2], "O vídeo não terminou: nenhum booster");
        ads.playVideo = Botao("Video", cmd.paineisBoosters[0], () => ads.ShowAds("rewardedVideo"));
        foreach (GameObject p in cmd.paineisBoosters)
        {
            // foreach gives each closure its own p, so each Voltar hides its own panel.
            Botao("Voltar", p, () => { p.SetActive(false); anterior.SetActive(true); });
        }
        // Runs last so it creates only what is still null, under painel; hiding paineis[0] at the
        // end of a round hides these too.
        Preencher(jogo, painel);
    }

    // The confirmation panel painelTemCtz[0] with its text, Sim and Não.
    static GameObject PainelTemCtz(btnComandos cmd, Action sim)
    {
        // Hidden until PainelTemCtzOn(true). Each call puts one-element arrays on cmd, so
        // Confirmar's index 0 is always the panel made by the latest call.
        GameObject temCtz = Obj("painelTemCtz", null, false);
        cmd.painelTemCtz = new[] { temCtz };
        cmd.painelTemCtzTxt = new[] { Texto("painelTemCtzTxt", temCtz, "") };
        Botao("Sim", temCtz, sim);
        Botao("Não", temCtz, () => cmd.PainelTemCtzOn(false));
        return temCtz;
    }

    static void Confirmar(btnComandos cmd, string pergunta)
    {
        // Sets the panel index and its text before showing the panel. The tests show the phrase
        // appearing as "Tem certeza que você quer resetar o jogo?" and game time stopping until
        // Não or Sim.
        cmd.alteraIdTemCtz(0);
        cmd.txtPainelTemCtz(pergunta);
        cmd.PainelTemCtzOn(true);
    }

    // Fills a script's unassigned object fields with new objects named after the fields, as the
    // scene's references would be.
    static void Preencher(MonoBehaviour script, GameObject pai)
    {
        // GetFields returns public fields only. Only fields that are still null are touched, so
        // values set before the call are kept, and value-type fields, which are never null, are
        // skipped.
        foreach (FieldInfo campo in script.GetType().GetFields().Where(c => c.GetValue(script) == null))
        {
            Type tipo = campo.FieldType;
            // Each new object is named after its field: a field named progressoTxt gets a child
            // "progressoTxt", the name Programa prints on the screen.
            if (tipo == typeof(GameObject)) campo.SetValue(script, Obj(campo.Name, pai, true));
            else if (typeof(Component).IsAssignableFrom(tipo)) campo.SetValue(script, Obj(campo.Name, pai, true).AddComponent(tipo));
            else if (tipo == typeof(AudioClip)) campo.SetValue(script, Som(campo.Name));
            else if (tipo == typeof(List<int>)) campo.SetValue(script, new List<int>());
        }
    }

    static GameObject Obj(string nome, GameObject pai, bool ativo)
    {
        GameObject go = new GameObject(nome);
        // A null pai leaves the object at the root; a parent makes its active state depend on the
        // parent's.
        go.transform.parent = pai?.transform;
        // A panel built inactive hides all its children.
        go.SetActive(ativo);
        return go;
    }

    static T Comp<T>(string nome, GameObject pai) where T : Component
    {
        // Each component gets its own child object, so every text, image and button is found and
        // printed under the name given here.
        return Obj(nome, pai, true).AddComponent<T>();
    }

    static Text Texto(string nome, GameObject pai, string texto)
    {
        Text t = Comp<Text>(nome, pai);
        t.text = texto;
        return t;
    }

    static Button Botao(string nome, GameObject pai, Action acao)
    {
        Button b = Comp<Button>(nome, pai);
        b.onClick.AddListener(acao);
        return b;
    }

    static Sprite Img(string nome)
    {
        // A blank sprite with only a name; Programa prints it as "[name]", e.g. "imgTema:
        // [tema1]".
        return new Sprite { name = nome };
    }

    static AudioClip Som(string nome)
    {
        // Two seconds long: the stub AudioSource reports playing for 2 seconds of game time after
        // it starts, which is why the tests wait 2 before the result buttons respond.
        return new AudioClip { name = nome, length = 2 };
    }

    static T[] Varios<T>(int n, Func<int, T> criar)
    {
        // Calls criar with 0 to n - 1 in order; n = 0 gives an empty array.
        return Enumerable.Range(0, n).Select(criar).ToArray();
    }
}
