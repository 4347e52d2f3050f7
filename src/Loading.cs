/*
 * In scene index 1 or 2, runs two cross-fades over this object's child Images and Texts through
 * the "Referrer" FadeInOut; in every scene, shows the ads image unless ads are ignored.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    UnityEngine.UI.Image[] Images;
    UnityEngine.UI.Text[] Text;
    FadeInOut fadeInOut;
    public UnityEngine.UI.Image AdsImage;

    //assign components to their variables
    void Awake()
    {
        // Other scenes skip the lookups and fades, leaving fadeInOut, Images and Text unset.
        if (Application.loadedLevel == 1 || Application.loadedLevel == 2)
        {
            fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();
            Images = GetComponentsInChildren<UnityEngine.UI.Image>();
            Text = GetComponentsInChildren<UnityEngine.UI.Text>();

            fadeInOut.CrossFade(Text, Images, 0, 0);
            fadeInOut.CrossFade(Text, Images, 1, 0.4f);
        }

        // Both branches set enabled, so the image's state in the scene never carries over.
        if (UserPrefs.isIgnoreAds)
        {
            AdsImage.enabled = false;
        }
        else
        {
            AdsImage.enabled = true;
        }
    }
}
