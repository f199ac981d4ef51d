using UnityEngine;

/// <summary>
/// Sits on the new-world popup; bShowed keeps it to once a run.
/// </summary>
public class NewWorld : MonoBehaviour
{
    public static bool bShowed = false;
}
