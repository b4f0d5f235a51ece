/*
 * Holds static references to the player's GameObject, controller and Health so other scripts can
 * reach them through Player. Awake fills them via InitPlayer.
 */
using System;
using UnityEngine;
[Serializable]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(PlatformerController))]
public class Player : MonoBehaviour
{
    [NonSerialized]
    public static PlatformerController controller;

    [NonSerialized]
    public static GameObject @object;

    [NonSerialized]
    public static Health health;

    public Player()
    {
    }

    public static int CurHealth()
    {
        // Throws NullReferenceException if called before InitPlayer has set health.
        return Player.health.health;
    }

    public static void InitPlayer(GameObject go)
    {
        Player.@object = go;
        // The RequireComponent attributes make both lookups find a component on Player objects.
        Player.controller = (PlatformerController)(go.GetComponent(typeof(PlatformerController)));
        Player.health = (Health)(go.GetComponent(typeof(Health)));
        // Health reports to the controller through this listener.
        Player.health.listener = controller;
    }

    public virtual void Awake()
    {
        Player.InitPlayer(this.gameObject);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }

}
