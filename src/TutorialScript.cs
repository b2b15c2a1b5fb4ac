/*
 * Sets up one tutorial phase by showing or hiding the goalkeeper, stands, super shot, buttons and
 * wall from that phase's flags, then plays or hides the finger hint animation. When a
 * TutorialScriptNEW is on the same object, its phase list replaces the local one, setup runs only
 * on level 1, and its EnableTutNEW is called last.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialScript : MonoBehaviour
{
    [Serializable]
    public class Phase
    {
        public bool hasGoalKeeper;
        public bool hasGradas;
        public bool hasSuperShoot;
        public bool hasButtons;
        public bool hasWall;
        public bool hasPoints = true;
        public string fingerAnimName;
        public Vector3 shootingPos;
        public string tutorialText = string.Empty;
        public TutorialScriptNEW.ObjetivosNewTuto objetivo;
        public bool marcadoresPuntuacion;
    }

    public Phase[] phases;

    /// <summary>
    /// Index into phases set by EnableTut and read by GetPosition; before EnableTut runs it holds
    /// the serialized value.
    /// </summary>
    public int currPhase;
    private Animation fingerAnim;
    public Sprite[] fingerPhases;
    public bool tutorial;
    public Image finger;

    public GameObject goalKeeper;
    public GameObject[] gradas;
    public GameObject[] buttons;
    public GameObject superShoot;
    public GameObject wallParent;

    public bool _isWorldCup = true;

    public void EnableTut(int phase)
    {
        TutorialScriptNEW _tutorialScriptNEW = GetComponent<TutorialScriptNEW>();
        if (_tutorialScriptNEW != null)
        {
            if (LevelManager.LevelInt != 1) //Si no esta en el primer nivel cancelar todo el tutorial
                return;
            // The swap happens before any phase lookup, so the phase index refers to the other
            // component's array.
            phases = _tutorialScriptNEW.phases;
        }

        tutorial = true;
        gameObject.SetActive(true);
        currPhase = phase;
        goalKeeper.SetActive(phases[phase].hasGoalKeeper);

        // Stands and the super shot are only ever turned off here, never back on, so a later phase
        // cannot restore them.
        if (_isWorldCup && !phases[phase].hasGradas)
        {
            for (int i = 0; i < gradas.Length; i++)
                gradas[i].SetActive(false);
        }
        if (!phases[phase].hasSuperShoot)
        {
            superShoot.SetActive(false);
        }

        if (!phases[phase].hasButtons)
        {
            // With the newer component present, buttons are hidden only while no level has been
            // completed.
            if(_tutorialScriptNEW == null || (_tutorialScriptNEW != null && DataSaver.instance.completedLevels == 0))
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].SetActive(false);
                }
            }
        }

        for (int i = 0; i < wallParent.transform.childCount; i++)
        {
            wallParent.transform.GetChild(i).gameObject.SetActive(phases[phase].hasWall);
        }

        // An empty animation name means the phase has no hint, so the finger is hidden and any
        // running animation is stopped.
        if (phases[currPhase].fingerAnimName != string.Empty)
        {
            // Alpha and scale are reset first, so the finger starts fully visible at normal size.
            finger.color = new Color(finger.color.r, finger.color.g, finger.color.b, 1);
            finger.GetComponent<RectTransform>().localScale = Vector3.one;
            finger.gameObject.SetActive(true);
            GetComponent<Animation>().Play(phases[currPhase].fingerAnimName);
        }
        else
        {
            finger.gameObject.SetActive(false);
            GetComponent<Animation>().Stop();
        }

        if (_tutorialScriptNEW != null)
            _tutorialScriptNEW.EnableTutNEW();
    }

    public void SwitchSprite(int state)
    {
        // The state value indexes fingerPhases directly, with no range check.
        finger.sprite = fingerPhases[state];
    }

    public Vector3 GetPosition()
    {
        return phases[currPhase].shootingPos;
    }

}
