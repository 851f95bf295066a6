using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float time = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down in seconds. A start value of zero or less destroys the object on its first
        // Update.
        time -= Time.deltaTime;
        if (time <= 0)
        {
            Destroy(gameObject);
        }
    }
}
