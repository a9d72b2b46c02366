/*
 * Equipment slot record, matched by inventory code on category or socket.
 */
using UnityEngine;

public class NUInventorySlot
{
    public string category;
    public string id;
    public string socket;
}
