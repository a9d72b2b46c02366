/*
 * Plays soundPath through the SoundManager when the island sends a message equal to Message.
 */
using UnityEngine;

public class IslandTriggeredSound : MonoBehaviour, IslandTriggerInterface
{
  public string Message;
  public string soundPath;

  public void TriggerMessage(string message)
  {
    if (message == Message)
    {
      NUSingletonMonoBehaviour<SoundManager>.Instance.Play(soundPath);
}
}
}
