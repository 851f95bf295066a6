using UnityEngine;

/// <summary>
/// The partner's equipped soul cards floating around its model: one holder per card on a ring
/// around the hero, turned around it every frame. Attach puts it on a partner model (home page,
/// lineup, soul views, and the battle, where the souls fly out from the hero).
/// </summary>
public class SoulAroundRootScript : MonoBehaviour
{
    public const float RADIUS = 1.2f;
    public const float HEIGHT = 1.5f;
    public const float DEGREES_PER_SECOND = 45f;
    /// <summary>Seconds the souls take to fly out to the ring when the appearance is shown.</summary>
    public const float APPEAR_SECONDS = 1f;

    private GameObject ring;
    private GameObject[] souls = new GameObject[0];
    private float appearTime;

    /// <summary>
    /// Puts the soul ring of iPartner on iHero (again, when the hero has one already); a partner
    /// with no soul card gets an empty ring. iShowAppear: the souls fly out from the hero.
    /// </summary>
    public static SoulAroundRootScript Attach(GameObject iHero, Partner iPartner, bool iShowAppear = false)
    {
        if (iHero == null || iPartner == null)
            return null;

        SoulAroundRootScript root = iHero.GetComponent<SoulAroundRootScript>();
        if (root == null)
            root = iHero.AddComponent<SoulAroundRootScript>();
        root.SetSouls(iPartner.soulCard, iShowAppear);
        return root;
    }

    private void SetSouls(SoulCard[] iSoulCards, bool iShowAppear)
    {
        if (ring != null)
            Destroy(ring);

        ring = new GameObject("SoulAroundRoot");
        ring.transform.parent = transform;
        ring.transform.localPosition = new Vector3(0f, HEIGHT, 0f);

        System.Collections.Generic.List<GameObject> _souls = new System.Collections.Generic.List<GameObject>();
        if (iSoulCards != null)
        {
            foreach (SoulCard _card in iSoulCards)
            {
                if (_card == null)
                    continue;
                GameObject _soul = new GameObject("soul_" + _card.id);
                _soul.transform.parent = ring.transform;
                _souls.Add(_soul);
            }
        }
        souls = _souls.ToArray();
        appearTime = iShowAppear ? 0f : APPEAR_SECONDS;
        PlaceSouls();
    }

    private void PlaceSouls()
    {
        // The ring's radius grows from 0 while the souls fly out.
        float _radius = RADIUS * Mathf.Clamp01(appearTime / APPEAR_SECONDS);
        for (int i = 0; i < souls.Length; i++)
        {
            float _angle = 2f * Mathf.PI * i / souls.Length;
            souls[i].transform.localPosition = new Vector3(Mathf.Cos(_angle) * _radius, 0f, Mathf.Sin(_angle) * _radius);
        }
    }

    private void Update()
    {
        if (ring == null)
            return;
        if (appearTime < APPEAR_SECONDS)
        {
            appearTime += Time.deltaTime;
            PlaceSouls();
        }
        ring.transform.Rotate(0f, DEGREES_PER_SECOND * Time.deltaTime, 0f);
    }
}
