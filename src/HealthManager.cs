using UnityEngine;

/// <summary>
/// One hit per Dodamage. The robot and the car share ModeChanger._playerHeath; each enemy has its own.
/// </summary>
public class HealthManager : MonoBehaviour {

    public float damage = 10f;
    public float health = 100f;
    public bool Isdied = false;

    public void Dodamage()
    {
        if (Isdied) return;
        GameObject manager = GameObject.Find("GameManager");
        if (tag == "Player")
        {
            ModeChanger._playerHeath -= damage;
            if (ModeChanger._playerHeath <= 0)
            {
                Isdied = true;
                manager.GetComponent<GameController>().GameOverMessage(3);
            }
        }
        else
        {
            health -= damage;
            if (health <= 0)
            {
                Isdied = true;
                GetComponent<EnemyAI>().CreateDeathScene();
                manager.GetComponent<ModeChanger>().CheckHowMuch();
            }
        }
    }
}
