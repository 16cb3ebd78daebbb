using UnityEngine;

/// <summary>
/// Holds boss health values only; nothing here changes them.
/// </summary>
public class SystemBoss : MonoBehaviour
{

    public int health;
    public int healthMax;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
