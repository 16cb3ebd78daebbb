/*
 * Boss event helper. EventCameraChange calls setCameraGame(0, true) on the scene's DymCameras,
 * waits timershow seconds, then calls setCameraGame(0, false) and spawns one random EnemyBoss
 * prefab at each position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnarEnemy : MonoBehaviour
{
    [Header("Config Boss Body Enemy")]
    public GameObject[] EnemyBoss;
    public Transform[] positions;
    public float timershow = 5f;
    public DymCameras dyncam;


    // Start is called before the first frame update
    void Start()
    {
        dyncam = FindObjectOfType(typeof(DymCameras)) as DymCameras;
    }

    /// <summary>
    /// setCameraGame(0, true) runs either way; only activo true starts the timed reset and spawn.
    /// </summary>
    public void EventCameraChange(bool activo)
    {
        dyncam.setCameraGame(0,true);
        if (activo)
        {
            StartCoroutine("TIMECAMERA");
        }
    }

    public void EventShoutsOfTheboss()
    {
        for (int i = 0; i < positions.Length; i++)
        {
            int RandomEnemy = Random.Range(0, EnemyBoss.Length);
            Instantiate(EnemyBoss[RandomEnemy], positions[i].position, positions[i].rotation);
        }
    }

    public IEnumerator TIMECAMERA()
    {
        Debug.Log("ESTOU PATROL");
        yield return new WaitForSeconds(timershow);
        dyncam.setCameraGame(0, false);
        EventShoutsOfTheboss();

    }
}
