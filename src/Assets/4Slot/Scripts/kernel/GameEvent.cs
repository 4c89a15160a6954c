/*
 * Plain data carrier: event type, status code and sending behaviour.
 */
using UnityEngine;

public class GameEvent
{
    public MonoBehaviour owner;
    public int eventType;
    public int status;
}
