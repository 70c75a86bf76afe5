using UnityEngine;

/// <summary>
/// Holds the stage's fonts for the languages that need their own, read by UIManager.OpenDialog.
/// </summary>
public class StageNoManager : MonoBehaviour
{
    public Font zhFont;
    public Font koFont;
}
