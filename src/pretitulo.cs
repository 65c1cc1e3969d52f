using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class pretitulo : MonoBehaviour
{
    public float tempoEspera;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("esperar");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Waits tempoEspera seconds of scaled time, then loads the title scene.
    /// </summary>
    IEnumerator esperar()
    {
        yield return new WaitForSeconds(tempoEspera);
        SceneManager.LoadScene("titulo");
    }
}
