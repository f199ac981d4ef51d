using UnityEngine;

/// <summary>
/// Sits on the loading popup.
/// </summary>
public class Loading : MonoBehaviour
{
    public void PlayLoadingOut()
    {
        GetComponent<Animator>().Play("LoadingOut");
    }
}
