using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    /// <summary>
    /// 카메라 오브젝트
    /// </summary>
    private GameObject CameraObject;
    private Vector3 default_position;


    public float Shake_Time = 0.3f;
    public float Degree_Max = 0.4f;
    public float Degree_Min = -0.3f;
    public Axis axis = Axis.X;

    private float Now_Timer;

    /// <summary>
    /// Flag values 1, 4 and 8 combine. X | Z is 9, and each axis is tested with &amp; &gt; 0.
    /// </summary>
    [Flags]
    public enum Axis
    {
        X = 1,
        Y = 4,
        Z = 8,
    }

    public bool bShake { get; private set; }

    // Use this for initialization
    void Start()
    {
        bShake = false;
        CameraObject = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // 카메라 흔들기 모드가 활성화되면 카메라 위치를 불규칙하게하여 흔들리는 것처럼 보이게함
        if (bShake)
        {
            // 타이머 작동
            Now_Timer += Time.deltaTime;

            if (Now_Timer < Shake_Time)
            {
                // Every frame offsets from the cached rest position, not the previous frame's
                // position, so the camera never drifts.
                var pos = new Vector3(default_position.x, default_position.y, default_position.z);
                if ((axis & Axis.X) > 0)
                {
                    // The default range is -0.3 to 0.4, so offsets lean slightly positive.
                    pos.x += UnityEngine.Random.Range(Degree_Min, Degree_Max);
                }
                if ((axis & Axis.Y) > 0)
                {
                    pos.y += UnityEngine.Random.Range(Degree_Min, Degree_Max);
                }
                if ((axis & Axis.Z) > 0)
                {
                    pos.z += UnityEngine.Random.Range(Degree_Min, Degree_Max);
                }

                // 카메라 위치를 불규칙하게 바꿔줌으로써 마치 케메라가 흔들리는 것처럼 보이게함
                CameraObject.transform.position = pos;
            }
            else
            {
                // 시간이 지나면 카메라를 원상복귀 시킴
                CameraObject.transform.position = default_position;

                bShake = false;
            }
        }
    }

    /// <summary>
    /// 카메라 흔들기
    /// </summary>
    public void ShakeTheCamera(Axis axis = Axis.Z)
    {
        // A request during a shake, or before Start sets CameraObject, is ignored. The running
        // shake keeps its axis and timer.
        if (CameraObject != null && !bShake)
        {
            // 카메라 흔들기 모드
            bShake = true;

            this.axis = axis;
            // 기본 카메라 위치를 캐싱
            default_position = CameraObject.transform.position;
            // 타이머 초기화
            Now_Timer = 0.0f;
        }
    }

    /// <summary>
    /// 카메라 흔들기를 멈춤
    /// </summary>
    public void StopShakingTheCamera()
    {
        // Clears the flag without restoring default_position, so the camera stays at its last
        // offset.
        bShake = false;
    }
}
