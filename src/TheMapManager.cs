/*
 * Keeps one persistent instance in the static Instance field and destroys the GameObject of any
 * later copy on Awake.
 */
using UnityEngine;

public class TheMapManager : MonoBehaviour
{
    public static TheMapManager Instance;

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }
}
