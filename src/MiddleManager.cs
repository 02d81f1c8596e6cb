/*
 * Holds the player and enemy marker transforms and shifts them apart along local X: Player by +5
 * and Enemy by −5. Each shift also sets HasMove.
 */
using UnityEngine;

public class MiddleManager : MonoBehaviour {
    public bool HasMove;
    public Transform Player;
    public Transform Enemy;
    public GameManager GameManager;
    /// <summary>
    /// The parent object must carry the GameManager component.
    /// </summary>
    void Awake() {
        GameManager = transform.parent.GetComponent<GameManager>();
    }
    public void PlayerMove() {
        HasMove = true;
        Player.localPosition = new Vector3(Player.localPosition.x + 5, Player.localPosition.y, Player.localPosition.z);
    }
    public void EnemyMove() {
        HasMove = true;
        Enemy.localPosition = new Vector3(Enemy.localPosition.x - 5, Enemy.localPosition.y, Enemy.localPosition.z);
    }
}
