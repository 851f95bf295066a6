/*
 * Scales a bar object along x to show Value as a fraction of Total, capped at 1. If isGradient is
 * off, the Value setter applies the scale at once. If it is on, Update moves a second value toward
 * Value and scales the bar from that.
 */
using UnityEngine;

public class Bar : MonoBehaviour
{
    public GameObject bar;

    public float Total;

    private float value;

    public float Value
    {
        get
        {
            return value;
        }
        set
        {
            this.value = value;
            if (!isGradient)
            {
                // Example: Value 30 with Total 120 gives progress 0.25 and an x scale of 0.25.
                float progress = Mathf.Min(value / Total, 1);
                float distance = progress * length;
                bar.transform.localScale = new Vector3(distance, bar.transform.localScale.y, bar.transform.localScale.z);
            }
        }
    }

    private float length;

    public bool isGradient;
    public float gradient = 5f;

    private float value2;

    // Use this for initialization
    void Start()
    {
        length = 1f;

        // The bar starts full. Because value2 starts at 0, a gradient bar grows from empty up to
        // full.
        Value = Total;
    }

    // Update is called once per frame
    void Update()
    {
        if (isGradient)
        {
            if (value2 != value)
            {
                // value2 moves toward value by gradient units per second. With the default 5, covering 20 units
                // takes 4 s.
                value2 = Mathf.MoveTowards(value2, value, Time.deltaTime * gradient);
                float progress = Mathf.Min(value2 / Total, 1);
                float distance = progress * length;
                bar.transform.localScale = new Vector3(distance, bar.transform.localScale.y, bar.transform.localScale.z);
            }
        }
    }
}
