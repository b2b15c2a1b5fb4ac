using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The new tutorial: sits beside TutorialScript, whose EnableTut takes these phases over and then
/// calls EnableTutNEW for the parts TutorialScript leaves alone.
/// </summary>
public class TutorialScriptNEW : MonoBehaviour
{
    public enum ObjetivosNewTuto
    {
        NINGUNO
    }

    public TutorialScript.Phase[] phases;

    public Text tutorialText;
    public GameObject puntos;
    public GameObject marcadoresPuntuacion;

    public void EnableTutNEW()
    {
        TutorialScript.Phase phase = phases[GetComponent<TutorialScript>().currPhase];
        tutorialText.text = phase.tutorialText;
        puntos.SetActive(phase.hasPoints);
        marcadoresPuntuacion.SetActive(phase.marcadoresPuntuacion);
    }
}
