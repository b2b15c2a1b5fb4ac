/*
 * Toggles every object in Items between active and inactive on each Click, and keeps the current
 * state in IsOpen.
 */
using UnityEngine;

public class MainButtonScript : MonoBehaviour
{

    #region Public

    /// <summary>
    /// This is main button press method. All Action Writed here
    /// </summary>

    public GameObject[] Items;
    /// <summary>
    /// Starts false, so the first Click shows Items; with an empty array the flag never changes.
    /// </summary>
    bool IsOpen;

    public void Click()
    {
        if (!IsOpen)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i].SetActive(true);
                IsOpen = true;
            }
        }
        else if (IsOpen)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i].SetActive(false);
                IsOpen = false;
            }
        }
    }
    #endregion
}
