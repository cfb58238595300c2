using UnityEngine;

//Zeroes the player's HP as soon as the gameobject is activated.
public class NullPlayerHP : MonoBehaviour
{
    private void OnEnable()
    {
        GameManager manager;
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        manager.Player.HPNow = 0;
    }
}
