// The start: plays the engine's part on top of the stand-in in stubs/. It loads the first scene
// and reads a line at a time: a button's or toggle's name clicks it, "NAME VALUE" sets a slider,
// "esperar N" lets N seconds of game time pass. After each line it prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Programa
{
    // The length of one frame, in seconds.
    public const float frame = 0.1f;

    static void Main()
    {
        Cenas.Registrar();
        SceneManager.LoadScene("pretitulo");
        Console.Write(Executar(""));
        string linha;
        while (!Motor.encerrado && (linha = Console.ReadLine()) != null)
        {
            Console.Write(Executar(linha.Trim()));
        }
    }

    // Runs one typed line, then the frames, and returns the screen.
    public static string Executar(string linha)
    {
        string[] partes = linha.Split(' ');
        float valor = 0;
        bool temValor = partes.Length > 1 && float.TryParse(partes[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out valor);
        string nome = temValor ? string.Join(" ", partes[..^1]) : linha;
        Selectable alvo = Clicaveis().FirstOrDefault(s => s.name == linha && !(s is Slider));
        Slider slider = Clicaveis().OfType<Slider>().FirstOrDefault(s => s.name == nome);
        int frames = 2;
        string aviso = "";

        if (nome == "esperar" && temValor)
        {
            frames = (int)Math.Round(valor / frame);
        }
        else if (alvo is Button botao)
        {
            botao.onClick.Invoke();
        }
        else if (alvo is Toggle toggle)
        {
            toggle.isOn = !toggle.isOn;
            toggle.onValueChanged.Invoke();
        }
        else if (slider != null && temValor)
        {
            slider.value = valor;
            slider.onValueChanged.Invoke();
        }
        else if (linha != "")
        {
            aviso = "Nada para clicar com o nome '" + linha + "'\n";
        }

        // A newly loaded scene gets one more frame, so that its Start runs before it is shown.
        bool carregou = false;
        for (int i = 0; (i < frames || carregou) && !Motor.encerrado; i++)
        {
            carregou = Motor.RodarFrame(frame);
        }
        return aviso + Tela();
    }

    // The scene's name, the active texts and images, and what can be clicked.
    static string Tela()
    {
        StringBuilder tela = new StringBuilder("\n== " + Motor.cenaAtual + " ==\n");
        foreach (GameObject go in Motor.Objetos.Where(go => go.activeInHierarchy))
        {
            Text texto = go.GetComponent<Text>();
            Image imagem = go.GetComponent<Image>();
            if (texto != null && texto.text != "") tela.AppendLine("  " + go.name + ": " + texto.text);
            if (imagem != null && imagem.sprite != null) tela.AppendLine("  " + go.name + ": [" + imagem.sprite.name + "]");
        }
        tela.AppendLine("> " + string.Join(" | ", Clicaveis().Select(s =>
            s is Toggle t ? s.name + (t.isOn ? " (ligado)" : " (desligado)")
            : s is Slider sl ? s.name + " " + sl.value.ToString(CultureInfo.InvariantCulture)
            : s.name)));
        return tela.ToString();
    }

    static IEnumerable<Selectable> Clicaveis()
    {
        return Motor.Objetos.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Selectable>()).Where(s => s != null && s.interactable);
    }
}
