using UnityEngine;

/// <summary>
/// Base of the enemies: finds the player form that is active now, robot or car.
/// </summary>
public class SetInitPlayer : MonoBehaviour {

    public Transform target;
    public float playerEye;

    public void FindTarget()
    {
        // Both forms are tagged Player; only the active one is found.
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        target = players.Length > 0 ? players[0].transform : null;
    }
}
