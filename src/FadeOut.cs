/*
 * Each time the object is enabled, fades its renderer's shared material tint alpha from 1 to 0,
 * then deactivates it.
 */
using System.Collections;
using UnityEngine;

public class FadeOut : MonoBehaviour
{
    private Material mat;

    void Awake()
    {
        mat = GetComponent<MeshRenderer>().sharedMaterial;
    }

    void OnEnable()
    {
        StartCoroutine(fadeOut());
    }

    private IEnumerator fadeOut()
    {
        float alfa = 1;

        while (alfa > 0)
        {
            yield return new WaitForEndOfFrame();
            // Alpha drops 0.01 per frame, so the fade takes about 100 frames.
            alfa -= 0.01f;
            mat.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alfa));
        }

        this.gameObject.SetActive(false);
    }
}
