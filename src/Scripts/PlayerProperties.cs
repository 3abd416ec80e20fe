using UnityEngine;
[System.Serializable]
public class PlayerProperties : MonoBehaviour
{
    [System.NonSerialized]
    public static int playerHealth = 1000;
    public GameObject GunTT;

    public virtual void loadPlayerProperties()
    {
        // Each level starts at full health, with the TT shown when it was the gun last selected
        playerHealth = 1000;
        if (PlayerPrefs.GetInt("SelectedGun") == 1)
            GunTT.SetActive(true);
    }
}
