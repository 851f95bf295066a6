/*
 * Animates a texture strip by showing one of colCount equal columns and moving to the next every
 * interval seconds, wrapping at the end.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public int colCount;
    public float interval;

    private int index;
    private float deltaTime = 100f;

    void Start()
    {
        renderer.material.mainTextureScale = new Vector2(1f/colCount, 1f);
        deltaTime = interval;
        SetTexture();
    }

    void Update()
    {
        deltaTime -= Time.deltaTime;
        if(deltaTime <= 0f)
        {
            index = (index + 1) % colCount;
            SetTexture();
            deltaTime = interval;
        }
    }

    void SetTexture()
    {
        // The offset equals index/colCount; for example, colCount 4 and index 2 give 0.5.
        Vector2 _mainTextureOffset = new Vector2(renderer.material.mainTextureScale.x * index, 0f);
        renderer.material.mainTextureOffset = _mainTextureOffset; 
    }
}
