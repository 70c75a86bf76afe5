using UnityEngine;

/// <summary>
/// Stage 11: the stick (Stage11_Item1) dropped on the drum or the taiko is shown on that
/// instrument by switching between separate objects.
/// </summary>
public class Stage11Manager : MonoBehaviour
{
    public GameObject drum1;
    public GameObject drum2;
    public GameObject taiko1;
    public GameObject taiko2;

    public void StickToDrum()
    {
        drum1.SetActive(false);
        drum2.SetActive(true);

        AudioManager.instance.SoundSE("drum");
    }

    public void StickToTaiko()
    {
        taiko1.SetActive(false);
        taiko2.SetActive(true);

        AudioManager.instance.SoundSE("taiko");
    }
}
