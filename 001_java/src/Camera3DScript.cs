/*
 * Moves the battle camera's x position and field of view through two SmoothDamp trackers.
 * UpdateTime is skipped while CameraShake is shaking. Otherwise it sets targets: with no focus,
 * the camera centres on the spread of live, active actors from Director and widens its view as
 * they spread apart. With a focus transform, it follows that transform at the narrowest view. The
 * trackers then advance, and their current values are written to the camera. FocusOn and Defocus
 * switch between the two modes.
 */
using UnityEngine;
using System.Linq;

public class Camera3DScript : MonoBehaviour
{
    public Director director;
    public int fovType = 0;
    /// <summary>fovType values the stages set: battle follows the actors' spread, partner is the narrowest view.</summary>
    public enum FOV { battle = 0, partner = 1 }

    public float maxFieldOfView = 55f;
    public float minFieldOfView = 35f;

    /// <summary>
    /// camera x position
    /// </summary>
    private SmoothDamp xPos;
    // camera field of view
    private SmoothDamp fovPos;
    public float offset = 14f;

    private Transform focus = null;

    // Use this for initialization
    void Start()
    {
        xPos = new SmoothDamp(0.3f);
        xPos.current = transform.position.x;
        xPos.target = xPos.current;
        fovPos = new SmoothDamp(0.15f);
        fovPos.current = GetComponent<Camera>().fieldOfView;
        fovPos.target = fovPos.current;
        // Clears the bit for the layer named Die from the culling mask, so objects on that layer
        // are not drawn. The & 31 keeps the shift inside the 32 layer bits.
        camera.cullingMask &= ~(1 << (LayerMask.NameToLayer("Die") & 31));
    }

    /// <summary>
    /// smooth move
    /// </summary>
    /// <param name="deltaTime"></param>
    public void UpdateTime(float deltaTime)
    {
        // While shaking, CameraShake writes the camera position itself, so returning here keeps
        // the shake from being overwritten.
        if (GetComponent<CameraShake>().bShake)
        {
            return;
        }

        // update target
        if (focus == null)
        {
            Calculate();
        }
        else
        {
            Calculate(focus);
        }

        // update current
        xPos.Update(deltaTime);
        this.camera.transform.position = new Vector3(xPos.current, this.camera.transform.position.y, this.camera.transform.position.z);
        fovPos.Update(deltaTime);
        this.camera.fieldOfView = fovPos.current;
    }

    private void Calculate()
    {
        var actors = director.actors;
        if (actors != null && actors.Length > 0)
        {
            // Actors are sorted by x, so First and Last are the leftmost and rightmost live
            // actors.
            var aliveActor =
                    from w in actors
                    where !w.IsDie && w.gameObject.activeSelf
                    orderby w.gameObject.transform.position.x
                    select w.gameObject.transform;
            if (aliveActor.Count() > 0)
            {
                var current = aliveActor.First();
                var last = aliveActor.Last();

                float c = current.position.x;
                float l = last.position.x;
                float width = l - c;
                // Example: leftmost actor at x 2 and rightmost at x 10 give width 8 and a target
                // of 6 − 14 = −8 with the default offset.
                float target = (l + c) * 0.5f - offset;
                float target2 = minFieldOfView;
                switch (fovType)
                {
                    case 0:
                        // Width is measured against eight StageModule.UNIT. Lerp clamps the
                        // result, so with the default limits a spread of four units gives 45 and
                        // eight units or more gives 55.
                        target2 = Mathf.Lerp(minFieldOfView, maxFieldOfView, width / (8f * StageModule.UNIT));
                        break;
                    case 1:
                        target2 = minFieldOfView;
                        break;
                    // Value 2 has no FOV enum member. It selects the widest view.
                    case 2:
                        target2 = maxFieldOfView;
                        break;
                }


                if (Mathf.Abs(xPos.target - target) > 0.0001f)
                {
                    xPos.target = target;
                }

                if (Mathf.Abs(fovPos.target - target2) > 0.0001f)
                {
                    fovPos.target = target2;
                }
            }
        }
    }

    private void Calculate(Transform t)
    {
        // The camera x is set 12 units below the focused transform's x, the same gap that
        // SetOffset uses for the near setting.
        var c = t.position.x - 12;

        if (Mathf.Abs(xPos.target - c) > 0.0001f)
        {
            xPos.target = c;
        }

        var target2 = minFieldOfView;
        if (Mathf.Abs(fovPos.target - target2) > 0.0001f)
        {
            fovPos.target = target2;
        }
    }

    public void Shake()
    {
        GetComponent<CameraShake>().ShakeTheCamera(CameraShake.Axis.Z);
    }

    public void FocusOn(Transform t)
    {
        this.focus = t;
    }

    public void Defocus()
    {
        this.focus = null;
    }

    public void SetOffset(bool isNear)
    {
        // With isNear the camera target is the actors' centre minus 12 instead of minus 14.
        offset = isNear ? 12 : 14;
    }
}
