/*
 * Starts a boss encounter once, when the living player enters this trigger. It tells SpawnarEnemy
 * to change the camera, then after TimeWhait seconds turns on the animation of each listed sentry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AxtiveBoss : MonoBehaviour
{
    GameManager _gamemanager;
    public GameObject bossIA;

    // lsita objetosys
    public GameObject[] sentyEnmey;
    SpawnarEnemy enemywait;
    public float TimeWhait=2f;

    /// <summary>
    /// Set on the first valid entry and never cleared, so later entries do nothing.
    /// </summary>
    bool activoEnemy = false;

    // Start is called before the first frame update
    void Start()
    {
        _gamemanager = FindObjectOfType(typeof(GameManager)) as GameManager;
        enemywait = FindObjectOfType(typeof(SpawnarEnemy)) as SpawnarEnemy;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player" && _gamemanager.playerIsDead == false && activoEnemy == false)
        {
            activoEnemy = true;
            enemywait.EventCameraChange(true);
            StartCoroutine("WhaitTime", TimeWhait);
        }
    }

    public IEnumerator WhaitTime(float time)
    {
        yield return new WaitForSeconds(time);
        for (int x = 0; x < sentyEnmey.Length; x++)
        {
            // Every array element needs an EnemySentry component, or GetComponent returns null and
            // this call throws.
            sentyEnmey[x].GetComponent<EnemySentry>().ActiveAnimation(true);
        }
    }
}
