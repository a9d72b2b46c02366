/*
 * Runs one island's encounter: after TriggerIsland, Update counts down timed messages and spawns
 * all child spawn points and bombs on the first triggered frame. Each frame it then works out
 * completion from the spawn points, live projectiles and leftover coins. While the island is
 * incomplete and not force-completed, it eases the main camera toward CameraPoint and adds the
 * shared shake offset. Child components that implement IslandTriggerInterface get named messages
 * through TriggerChildren. SpawnPoints is filled in Start, so DisableIsland, GetEnemies and Update
 * rely on Start having run first.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Linq;

/// <summary>
/// Implemented by child components that react to island messages such as "start" or the text of a
/// timed message.
/// </summary>
public interface IslandTriggerInterface {
  void TriggerMessage(string name);
}

public class IslandScript : MonoBehaviour
{
  public GameObject CameraPoint = null;
  public float CameraSpeed = 2.0f;
  public string StartMessage = "";
  private SpawnPointScript[] SpawnPoints;
  
  [System.Serializable]
  public class TimedIslandMessages
  {
    public float time;
    public string message;
  };

  public List<TimedIslandMessages> IslandMessages = null;

  bool m_bIsTriggered = false;
  bool m_bSpawned = false;
  
  float m_fRemainingCameraTime = 0;
  /// <summary>
  /// Seconds that completion is held back while coins remain; PickedUpCoin adds 0.2 per pickup once
  /// spawning has finished.
  /// </summary>
  float m_CoinDelay = 0.4f;
  
  bool m_bIsComplete = false;
  bool m_bSpawnComplete = false;
  bool m_bForceComplete = false;
  public bool m_bHasBoss = false;
  
  Camera m_Camera;

/// <summary>
/// Works at most once and never on a boss island; returns true only on the call that sets the flag.
/// </summary>
public bool ForceComplete()
{
if(m_bForceComplete == false && m_bHasBoss == false)
  {
  m_bForceComplete = true;
  return true;
  }
return false;
}

  void Start()
  {
    SpawnPoints = GetComponentsInChildren<SpawnPointScript>();
    LevelManagerScript level = GameObject.FindObjectOfType<LevelManagerScript>();
    
    level.RegisterIsland(this);
  }
  
  
  public void Configure(Transform root)
  {
    gameObject.transform.position = root.position;
    gameObject.transform.rotation = root.rotation;
  }
  
  public bool IsTriggered()
  {
    return m_bIsTriggered;
  }
  
  public void SetCameraPoint(GameObject camPt)
  {
    CameraPoint = camPt;
  }
  public void TriggerIsland()
  {
    if (StartMessage != string.Empty && StartMessage != null)
    {
      NUBroadcastMessenger<string>.Broadcast(StartMessage, StartMessage, MessengerMode.DONT_REQUIRE_LISTENER);
  }
  
    m_bIsTriggered = true;
    // The last enabled camera tagged MainCamera wins; Update needs this to be non-null.
    foreach (Camera camera in GameObject.FindObjectsOfType(typeof(Camera))) {
      if (camera.tag == "MainCamera" && camera.enabled) m_Camera = camera;
    }

    if (!Globals.g_firstIsland)
    {
      // The integer Range excludes its upper bound, giving 0 to 5, and rerolling keeps the same
      // attack clip from playing twice in a row.
      int islandattack = Random.Range(0, 6);
      while (islandattack == Globals.lastAttack) {
        islandattack = Random.Range(0, 6);
      }

      Globals.lastAttack = islandattack;
      switch (islandattack) {
        case 0:
          NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Attack01", UnityEngine.Random.Range(0.8f, 1.1f));
          break;
        case 1:
          NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Attack02", UnityEngine.Random.Range(0.8f, 1.1f));
          break;
        case 2:
          NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Attack03", UnityEngine.Random.Range(0.8f, 1.1f));
          break;
        case 3:
          NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Attack04", UnityEngine.Random.Range(0.8f, 1.1f));
          break;
        case 4:
          NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Attack05", UnityEngine.Random.Range(0.8f, 1.1f));
          break;
        case 5:
          NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/Brainlings/Attack06", UnityEngine.Random.Range(0.8f, 1.1f));
          break;
      }
    }

    TriggerChildren("start");

    // The very first island triggered plays no attack sound because this flag is cleared only
    // after that check.
    Globals.g_firstIsland = false;
  }

  public T[] GetInterfacesInChildren<T>()
  {
    var allObjects = GetComponentsInChildren<MonoBehaviour>();
    // Keeps every MonoBehaviour on this object or its children whose type lists T among its
    // interfaces; the cast goes through object because T has no constraint.
    return (from v in allObjects where v.GetType().GetInterfaces().Any(k => k == typeof(T)) select (T)(object)v).ToArray();
  }

  public void TriggerChildren(string name)
  {
    foreach(var inter in GetInterfacesInChildren<IslandTriggerInterface>())
    {
      inter.TriggerMessage(name);
    }
  }
  
  public void DisableIsland()
  {
    for(int i = 0; i <= SpawnPoints.GetUpperBound(0); i++)
    {
      SpawnPoints[i].DisableSpawnPoint();
    }  
  }
  
  public bool IsComplete()
  {
    // A boss island never reports complete, even when forced.
    return (m_bIsComplete || m_bForceComplete) && !m_bHasBoss;
  }

  public void PickedUpCoin()
  {
    // Pickups made before every spawn point has finished do not extend the coin delay.
    if (!m_bSpawnComplete)
      return;

    if (GetComponentsInChildren<CoinPickup>().Length > 0)
    {
      m_CoinDelay += 0.2f;
    }
  }

  void Update()
  {
    if(m_bIsTriggered == false)
      return;
      
    //Parse Timed Messages
    foreach(TimedIslandMessages msg in IslandMessages)
    {
      if(msg.time > 0)
      {
        msg.time -= Time.deltaTime;
        
        if(msg.time <= 0)
        {
          TriggerChildren(msg.message);
        }
      }
    }
  
    
    //Check if Spawned
    if(m_bSpawned == false)
    {
      for(int i = 0; i <= SpawnPoints.GetUpperBound(0); i++)
      {
        SpawnPoints[i].TriggerSpawn();
      }
      m_bSpawned = true;

      BombScript[] bombs = GetComponentsInChildren<BombScript>();
      foreach(BombScript bomb in bombs)
      {
        bomb.TriggerActive();
      }
    }

    // Once m_bSpawnComplete is latched, the spawn point check is skipped and this stays true
    // unless projectiles or coins remain.
    bool bIsComplete = true;
    
    //Check All Points Spawned
    if(m_bSpawnComplete == false)
    {
      for(int i = 0; i <= SpawnPoints.GetUpperBound(0); i++)
      {
        if(!SpawnPoints[i].IsComplete())
        {
          bIsComplete = false;
        }
      }
    }
    
    if(bIsComplete == true)
    {
      m_bSpawnComplete = true;
    }
    
    if(GetComponentsInChildren<Projectile>().Length > 0)
    {
      bIsComplete = false;
    }

    // Example: with the default 0.4 and one pickup after spawning (0.6), completion waits about
    // 0.6 seconds of frames while coins are still present.
    if (bIsComplete && GetComponentsInChildren<CoinPickup>().Length > 0 && m_CoinDelay > 0)
    {
      bIsComplete = false;
      m_CoinDelay -= Time.deltaTime;
    }

    if(bIsComplete == false && m_bForceComplete == false)
    {
      m_Camera.transform.position = Vector3.Slerp(m_Camera.transform.position, CameraPoint.transform.position, Time.deltaTime * CameraSpeed);
      // The shake is added after the slerp, so the next frame's slerp starts from the shaken
      // position.
      m_Camera.transform.position += Globals.gCameraShake;
      m_Camera.transform.rotation = Quaternion.Slerp(m_Camera.transform.rotation, CameraPoint.transform.rotation, Time.deltaTime * CameraSpeed);      
    }
      
    //check if all enemies are dead
    m_bIsComplete = bIsComplete;
  }

  public List<EnemyScript> GetEnemies()
  {
    List<EnemyScript> enemies = new List<EnemyScript>();
    foreach(var each in SpawnPoints)
    {
      var enemy = each.GetCurrentEnemy();
      // Only spawn points that currently have an enemy contribute, so the list never holds more
      // entries than there are spawn points.
      if(enemy!=null)
      {
        enemies.Add(each.GetCurrentEnemy());
      }
    }
    return enemies;
  }
}
